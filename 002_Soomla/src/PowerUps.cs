/*
 * Records chosen power-ups as Photon custom properties on the local player. In Start, each set
 * flag adds its key with value 1 to one shared table, and that table is then pushed to the player.
 */
using UnityEngine;
using System.Collections;

public class PowerUps : Photon.MonoBehaviour
{

    public const string HealthKey = "H";
    public const string DamageKey = "DA";
    public const string DefenseKey = "DE";
    public bool h;
    public bool da;
    public bool de;
    /// <summary>
    /// Shared by all three methods, so each push sends every key added so far.
    /// </summary>
    private ExitGames.Client.Photon.Hashtable data = new ExitGames.Client.Photon.Hashtable();

    void Start()
    {
        // Keeps this object alive across scene loads.
        DontDestroyOnLoad(gameObject);
        if (h)
        {
            HealthIncrease();
        }
        if (de)
        {
            DefenseIncrease();
        }
        if (da)
        {
            DamageIncrease();
        }
    }

    public void HealthIncrease()
    {

        data.Add(HealthKey, 1);
        PhotonNetwork.player.SetCustomProperties(data, null, false);

    }

    public void DamageIncrease()
    {

        data.Add(DamageKey, 1);
        PhotonNetwork.player.SetCustomProperties(data, null, false);
    }

    public void DefenseIncrease()
    {
        data.Add(DefenseKey, 1);
        PhotonNetwork.player.SetCustomProperties(data, null, false);
    }

}
