using UnityEngine;

public class GMDeathMatch : GMBASE
{
    /// <summary>
    /// 240 seconds is a four-minute round. UIBase counts down from this same constant, so changing
    /// it moves both the round end and the displayed time.
    /// </summary>
    public const float TotalRoundTime = 240; // in seconds

    public override void OnSetup()
    {
        // Only the master client sets the round's start time. All other players
        // take the round start time off the room properties.
        if (PhotonNetwork.isMasterClient)
        {
            SetRoundStartTime();
            print("set up bc im master and there was no time");
        }
        else
        {
            print("did not bc im not master");
        }
    }
      

    public override bool IsRoundFinished()
    {
        // We check how long we play this round and return true if the roundtime passed.

        double timer = Time.timeSinceLevelLoad; // offline we just run our own timer

        // The stored value is unboxed as a double, so whoever writes this property must store
        // PhotonNetwork.time (a double) or the cast throws.
        if (PhotonNetwork.room != null && PhotonNetwork.room.customProperties.ContainsKey(RoomProperties.StartTime))
        {
            // For this game mode, we use the network synchronised time. The time we start this round is known to all.
            timer = PhotonNetwork.time - (double)PhotonNetwork.room.customProperties[RoomProperties.StartTime];
        }

        return timer >= TotalRoundTime; // check if the round-time passed
    }
}

/// <summary>
/// Wraps up some basic properties used in rooms.
/// </summary>
public class RoomProperties
{
    public const string StartTime = "ST"; // must be string (customProps as key)!
}
