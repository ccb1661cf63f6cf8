// Stand-in for Photon PUN's players, rooms and room options, and for ExitGames' Hashtable (the Photon client library).
using System;
using System.Collections.Generic;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace ExitGames.Client.Photon
{
    /// <summary>A dictionary whose indexer answers null for a missing key.</summary>
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key]
        {
            get { object value; return key != null && TryGetValue(key, out value) ? value : null; }
            set { base[key] = value; }
        }

        /// <summary>Sets each key of the changes in the target; a null value removes that key.</summary>
        internal static void Merge(Hashtable target, Hashtable changes)
        {
            if (changes == null) return;
            foreach (KeyValuePair<object, object> kv in changes)
                if (kv.Value == null) target.Remove(kv.Key); else target[kv.Key] = kv.Value;
        }

        public override string ToString()
        {
            var parts = new List<string>();
            foreach (KeyValuePair<object, object> kv in this) parts.Add(kv.Key + "=" + kv.Value);
            return "{" + string.Join(", ", parts) + "}";
        }
    }
}

public class PhotonPlayer
{
    public string name { get; set; }
    public int ID { get; internal set; }
    public Hashtable customProperties { get; private set; }
    public bool isLocal { get { return this == PhotonNetwork.player; } }
    public bool isMasterClient { get { return PhotonNetwork.room != null && PhotonNetwork.room.master == this; } }

    internal PhotonPlayer(string name, int id)
    {
        this.name = name;
        ID = id;
        customProperties = new Hashtable();
    }

    /// <summary>Merges the properties into this player's (a null value removes its key).</summary>
    public void SetCustomProperties(Hashtable propertiesToSet, Hashtable expectedValues = null, bool webForward = false)
    {
        // expectedValues and webForward are ignored, and no OnPhotonPlayerPropertiesChanged
        // callback is queued. PUN checks the expected values on the server and tells the clients
        // in the room of the change.
        Hashtable.Merge(customProperties, propertiesToSet);
    }

    public override string ToString() { return "#" + ID + " '" + name + "'"; }
}

public class RoomInfo
{
    public string name { get; private set; }
    public Hashtable customProperties { get; private set; }
    public int maxPlayers { get; private set; }
    public bool open { get; private set; }
    public bool visible { get; private set; }
    public virtual int playerCount { get { return count; } }
    readonly int count;

    internal RoomInfo(string name, Hashtable properties, int maxPlayers, bool open, bool visible, int playerCount)
    {
        this.name = name;
        customProperties = new Hashtable();
        Hashtable.Merge(customProperties, properties);
        this.maxPlayers = maxPlayers;
        this.open = open;
        this.visible = visible;
        count = playerCount;
    }

    public override string ToString()
    {
        return "Room '" + name + "' " + playerCount + "/" + maxPlayers + " players" + (open ? "" : " closed") + " " + customProperties;
    }
}

public class Room : RoomInfo
{
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    internal PhotonPlayer master;
    internal readonly string scene;
    readonly string[] lobbyKeys;
    int lastId;

    /// <summary>lobbyKeys: the properties that the lobby lists; null lists all.</summary>
    internal Room(string name, Hashtable properties, string[] lobbyKeys, int maxPlayers, bool open, bool visible, string scene)
        : base(name, properties, maxPlayers, open, visible, 0)
    {
        this.lobbyKeys = lobbyKeys;
        this.scene = scene;
    }

    public override int playerCount { get { return players.Count; } }
    internal bool IsFull { get { return maxPlayers > 0 && players.Count >= maxPlayers; } }

    internal void Add(PhotonPlayer p)
    {
        p.ID = ++lastId;
        players.Add(p);
        if (master == null) master = p;
    }

    /// <summary>What the lobby shows of this room.</summary>
    internal RoomInfo Listed()
    {
        var shown = new Hashtable();
        foreach (KeyValuePair<object, object> kv in customProperties)
            if (lobbyKeys == null || Array.IndexOf(lobbyKeys, kv.Key as string) >= 0) shown[kv.Key] = kv.Value;
        return new RoomInfo(name, shown, maxPlayers, open, visible, players.Count);
    }

    /// <summary>Merges the properties into the room's and tells every script through OnPhotonCustomRoomPropertiesChanged.</summary>
    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        Hashtable.Merge(customProperties, propertiesToSet);
        var changed = new Hashtable();
        Hashtable.Merge(changed, propertiesToSet);
        if (PhotonNetwork.room == this) PhotonNetwork.Queue("OnPhotonCustomRoomPropertiesChanged", new object[] { changed });
    }
}

public class RoomOptions
{
    public byte maxPlayers;
    public bool isVisible = true;
    public bool isOpen = true;
    public Hashtable customRoomProperties;
    public string[] customRoomPropertiesForLobby;

    public byte MaxPlayers { get { return maxPlayers; } set { maxPlayers = value; } }
    public bool IsVisible { get { return isVisible; } set { isVisible = value; } }
    public bool IsOpen { get { return isOpen; } set { isOpen = value; } }
    public Hashtable CustomRoomProperties { get { return customRoomProperties; } set { customRoomProperties = value; } }
    public string[] CustomRoomPropertiesForLobby { get { return customRoomPropertiesForLobby; } set { customRoomPropertiesForLobby = value; } }
}
