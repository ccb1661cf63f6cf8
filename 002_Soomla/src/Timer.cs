using UnityEngine;
using System.Collections;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;
using System.Collections.Generic;
using Hashtable = ExitGames.Client.Photon.Hashtable;
public class Timer : Photon.MonoBehaviour
{
    
    /// <summary>
    /// Static, so it is shared by every Timer and keeps its value across instances. This class only
    /// ever sets it to true.
    /// </summary>
    public static bool StopTimer = false;
    Text RoundTimer;
    Spawn spwn;
    PlayerController playrC;
    public int SecondsPerTurn = 5;
    GameObject scoreI;
    GameObject statName;
    GameObject statKills;
    GameObject statDeaths;
    Transform nameArea;
    Transform killsArea;
    Transform deathsArea;
    AudioSource a;
    GameObject awardsScreen;
    public AudioClip cy;
/// <summary>
/// Differs from RoomProperties.StartTime ("ST"). Keys are case-sensitive strings, so this timer and
/// GMDeathMatch read separate room properties.
/// </summary>
const string StartTimeKey = "st";
    // When the room creator starts a room, it will have a timestamp to start from. All players see the same countdown.
	public double StartTime;                ///< Taken from the room properties and counted down locally.
    public double remainingTime;

    public bool ableToStart;            ///< True once enough players are in the room (it stays true when the round was started).

    private bool startRoundWhenTimeIsSynced;

    void Start()
    {
        this.CacheComponents ();
    }

    void CacheComponents()
    {
        spwn = FindObjectOfType<Spawn> ();
        playrC = GetComponent<PlayerController> ();
        a = GetComponent<AudioSource>();
        RoundTimer = spwn.RoundTimer;
        scoreI = spwn.scoreItems;
        statName = spwn.playerDataName;
        statKills = spwn.playerDataKills;
        statDeaths = spwn.playerDataDeaths;
        nameArea = spwn.playerNameArea;
        killsArea = spwn.playerKillsArea;
        deathsArea = spwn.playerDeathsArea;
        awardsScreen = spwn.awardsScreen;
        finished = false;
    }

    /// <summary>Stores the round's start time in the room properties, as soon as the network time is synced.</summary>
    void StartRoundNow()
    {
        if (ableToStart)
        {
            // A network time near 0 is treated as not yet synced. The start is deferred, and
            // Update retries every frame while startRoundWhenTimeIsSynced is set.
            if (PhotonNetwork.time < 0.0001)
            {
                this.startRoundWhenTimeIsSynced = true;
                return;
            }

            startRoundWhenTimeIsSynced = false;
            Hashtable startTime = new Hashtable();
            startTime[StartTimeKey] = PhotonNetwork.time;
            PhotonNetwork.room.SetCustomProperties(startTime);
            RoundTimer.CrossFadeAlpha(1, 1.5f, false);
        }
    }

    void Update()
    {
        // Once two players are seen, ableToStart stays true even if players leave later.
        if (PhotonNetwork.playerList.Length >= 2)    ///< Poll the players in room to check when enough players are in there.
        {
            ableToStart = true;
        }
        if (this.startRoundWhenTimeIsSynced && ableToStart)
        {
            this.StartRoundNow();
        }

        if (PhotonNetwork.playerList.Length == 1)
        {
            RoundTimer.text = "Waiting For Playas";
        }

        if (ableToStart)             ///< All players (including the starting one) countdown the time for their local starts.
        {
            // StartTime is decremented in place and countDown receives the new value. At
            // SecondsPerTurn 5 it drops 0.05 per second, so a StartTime of 12 reaches 0 after 240
            // seconds.
            double countDown = StartTime -= SecondsPerTurn * Time.deltaTime * 0.01;
            if (RoundTimer.gameObject.activeInHierarchy)
            {
                RoundTimer.text = "Match Timer: " + StartTime.ToString("F1");
            }
            if (countDown <= 0)
            {
                print("Finished");
                // Update keeps reaching this point every frame after the countdown ends; the flag
                // stops Finished from running twice.
                if (finished ==false)
                {
                    Finished();
                }
                StopTimer = true;
            }
         }
	}
    bool finished = false;
    /// <summary>
    /// Builds one name, kills and deaths row per player. Each player's Spawn.KillKey and
    /// Spawn.DeathKey properties must be set before the countdown ends.
    /// </summary>
    public void Finished()
    {
       scoreI.SetActive(true);

        if (RoundTimer.gameObject.activeInHierarchy)
        {
            RoundTimer.gameObject.SetActive(false);
        }
        foreach (PhotonPlayer player in PhotonNetwork.playerList)
        {
            GameObject playerData = Instantiate(statName) as GameObject;
            playerData.transform.SetParent(nameArea);
            playerData.GetComponent<Image>().CrossFadeAlpha(1, 1.5f, false);
            playerData.transform.FindChild("Text").GetComponent<Text>().CrossFadeAlpha(1, 1.5f, false);
            Text nameTxt = playerData.transform.FindChild("Text").GetComponent<Text>();
            nameTxt.text= player.name;
            GameObject playerDataK = Instantiate(statKills) as GameObject;
            playerDataK.transform.SetParent(killsArea);
            playerDataK.GetComponent<Image>().CrossFadeAlpha(1, 1.5f, false);
            playerDataK.transform.FindChild("Text").GetComponent<Text>().CrossFadeAlpha(1, 1.5f, false);
            Text killsTxt = playerDataK.transform.FindChild("Text").GetComponent<Text>();
            killsTxt.text = player.customProperties[Spawn.KillKey].ToString();
            GameObject playerDataD = Instantiate(statDeaths) as GameObject;
            playerDataD.transform.SetParent(deathsArea);
            playerDataD.GetComponent<Image>().CrossFadeAlpha(1, 1.5f, false);
            playerDataD.transform.FindChild("Text").GetComponent<Text>().CrossFadeAlpha(1, 1.5f, false);
            Text deathsTxt = playerDataD.transform.FindChild("Text").GetComponent<Text>();
            deathsTxt.text = player.customProperties[Spawn.DeathKey].ToString();

        }
        spwn.EndGame();
        gameObject.transform.FindChild("Camera").GetComponent<DepthOfFieldDeprecated>().enabled = true;
        StartCoroutine(ShowAwards());
        // Set last, so if anything above throws, Update calls Finished again next frame.
        finished = true;
    }

    /// <summary>
    /// Shows the scoreboard for 8.5 seconds, then waits out the 1.5-second fade before swapping in
    /// the awards screen.
    /// </summary>
    IEnumerator ShowAwards()
    {
        yield return new WaitForSeconds(8.5f);
        statName.GetComponent<Image>().CrossFadeAlpha(0, 1.5f, false);
        statKills.GetComponent<Image>().CrossFadeAlpha(0, 1.5f, false);
        statDeaths.GetComponent<Image>().CrossFadeAlpha(0, 1.5f, false);
        statName.GetComponentInChildren<Text>().CrossFadeAlpha(0, 1.5f, false);
        statKills.GetComponentInChildren<Text>().CrossFadeAlpha(0, 1.5f, false);
        statDeaths.GetComponentInChildren<Text>().CrossFadeAlpha(0, 1.5f, false);

        yield return new WaitForSeconds(1.5f);
        Destroy(scoreI);
        awardsScreen.SetActive(true); 
    }
    public void OnJoinedRoom()
    {
        // ableToStart is only set in Update, so this branch runs only if Update already counted
        // two players.
        if (ableToStart)
        {
            if (PhotonNetwork.isMasterClient)
            {
                StartRoundNow();
                print("Started round MYSELF bc players is greater than 2. See , its : " + PhotonNetwork.playerList.Length);
            }
            else
            {
                Debug.Log("StartTime already set: " + PhotonNetwork.room.customProperties.ContainsKey(StartTimeKey));
            }
        }
    }

    public void OnPhotonCustomRoomPropertiesChanged(Hashtable propertiesThatChanged)
    {
        // important to check if the start time is set in the update of properties.
        // When another player becomes Master (e.g. if the creator of the room left before the round started), this may happen, too.
        // The stored value is the network time the round started at, so the countdown loses the time passed since then.
        if (propertiesThatChanged.ContainsKey(StartTimeKey))
        {
            // Takes off the network time elapsed since the stored start, scaled as in Update. A
            // start 20 seconds ago with SecondsPerTurn 5 removes 1 from StartTime.
            this.StartTime -= (PhotonNetwork.time - (double)propertiesThatChanged[StartTimeKey]) * SecondsPerTurn * 0.01;
            
        }
    }

    public void OnMasterClientSwitched(PhotonPlayer newMasterClient)
    {
        // A round starts only if none is stored yet, and StartRoundNow still requires ableToStart.
        if (!PhotonNetwork.room.customProperties.ContainsKey(StartTimeKey))
        {
            Debug.Log("The new master starts a new round, cause we didn't start yet.");
            this.StartRoundNow();
        }
    }
}
