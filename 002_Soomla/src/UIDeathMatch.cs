using UnityEngine;
using UnityEngine.UI;

public class UIDeathMatch : UIBase
{
    public Text RoundTimer;

    void Update()
    {
        // Same timing rule as GMDeathMatch.IsRoundFinished, so the shown time and the round end
        // agree. Keep both in step.
        double timer = Time.timeSinceLevelLoad; // offline we just run our own timer

        if (PhotonNetwork.room != null && PhotonNetwork.room.customProperties.ContainsKey(RoomProperties.StartTime))
        {
            // For this game mode, we use the network synchronised time. The time we start this round is known to all.
            timer = PhotonNetwork.time - (double)PhotonNetwork.room.customProperties[RoomProperties.StartTime];
        }

        this.RoundTimer.text = this.GetTimeLeftString(timer);

    }

}
