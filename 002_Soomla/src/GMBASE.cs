using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// Base of a game mode: Spawn reaches OnSetup through SendMessageUpwards("OnSetup"), and the
/// mode decides when its round is over.
/// </summary>
public abstract class GMBASE : MonoBehaviour
{
    public abstract void OnSetup();

    public abstract bool IsRoundFinished();

    /// <summary>
    /// Stores the network time as the round's start in the room properties, where every client
    /// reads it.
    /// </summary>
    protected void SetRoundStartTime()
    {
        Hashtable props = new Hashtable();
        props.Add(RoomProperties.StartTime, PhotonNetwork.time);
        PhotonNetwork.room.SetCustomProperties(props);
    }
}
