// Stand-in for Photon PUN (PhotonNetwork and the Photon cloud): one client in this process, with an in-memory lobby of rooms.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public enum ClientState { PeerCreated, JoinedLobby, Joined }

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer, AllBufferedViaServer }

public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
}

public static class PhotonNetwork
{
    static readonly List<Room> rooms = new List<Room>();
    static readonly List<KeyValuePair<string, object[]>> pending = new List<KeyValuePair<string, object[]>>();
    static readonly object[] none = new object[0];
    static float connectedAt;
    static string sceneToSync;
    static int roomCounter;

    public static bool automaticallySyncScene;
    public static ClientState connectionStateDetailed { get; private set; }
    public static PhotonPlayer player { get; private set; } = new PhotonPlayer("", -1);
    public static Room room { get; private set; }

    public static bool connected { get { return connectionStateDetailed != ClientState.PeerCreated; } }
    public static bool insideLobby { get { return connectionStateDetailed == ClientState.JoinedLobby; } }
    public static string ServerAddress { get { return connected ? "in-process lobby" : ""; } }
    /// <summary>Seconds of game time since connecting; 0 while not connected.</summary>
    public static double time { get { return connected ? (double)(Time.time - connectedAt) : 0.0; } }
    public static bool isMasterClient { get { return room != null && room.master == player; } }
    public static string playerName { get { return player.name; } set { player.name = value; } }
    public static PhotonPlayer[] playerList { get { return room != null ? room.players.ToArray() : new[] { player }; } }

    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (connected) { Debug.LogWarning("ConnectUsingSettings: already connected."); return false; }
        // No server is contacted and gameVersion is ignored. The client counts as in the lobby at
        // once, and OnJoinedLobby is queued for the next frame. PUN first connects to the Photon
        // cloud before either happens.
        connectionStateDetailed = ClientState.JoinedLobby;
        connectedAt = Time.time;
        Queue("OnJoinedLobby", none);
        return true;
    }

    /// <summary>The visible open rooms of the lobby, with the properties listed for the lobby.</summary>
    public static RoomInfo[] GetRoomList()
    {
        var list = new List<RoomInfo>();
        if (connected)
            foreach (Room r in rooms)
                if (r.open && r.visible) list.Add(r.Listed());
        return list.ToArray();
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!Ready("CreateRoom")) return false;
        RoomOptions o = roomOptions ?? new RoomOptions();
        if (string.IsNullOrEmpty(roomName))
        {
            // An empty name gets Room1, Room2 and so on, taking the first one not used. The Photon
            // server would instead assign a unique name itself.
            do roomName = "Room" + ++roomCounter; while (Find(roomName) != null);
        }
        else if (Find(roomName) != null)
        {
            Fail("OnPhotonCreateRoomFailed", 32766, "A room named " + roomName + " exists already.");
            return true;
        }
        var r = new Room(roomName, o.customRoomProperties, o.customRoomPropertiesForLobby ?? new string[0],
            o.maxPlayers, o.isOpen, o.isVisible, null);
        rooms.Add(r);
        Enter(r);
        Queue("OnCreatedRoom", none);
        Queue("OnJoinedRoom", none);
        return true;
    }

    public static bool JoinRoom(string roomName)
    {
        if (!Ready("JoinRoom")) return false;
        Room r = Find(roomName);
        if (r == null) Fail("OnPhotonJoinRoomFailed", 32758, "No room named " + roomName + ".");
        else if (!r.open) Fail("OnPhotonJoinRoomFailed", 32764, "Room " + roomName + " is closed.");
        else if (r.IsFull) Fail("OnPhotonJoinRoomFailed", 32765, "Room " + roomName + " is full.");
        else JoinOther(r);
        return true;
    }

    public static bool JoinRandomRoom() { return JoinRandomRoom(null, 0); }

    /// <summary>Joins the first visible, open, not full room whose lobby properties equal all expected ones
    /// (and whose max players is unlimited or equal to the expected one).</summary>
    public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
    {
        if (!Ready("JoinRandomRoom")) return false;
        foreach (Room r in rooms)
        {
            if (!r.open || !r.visible || r.IsFull) continue;
            if (expectedMaxPlayers > 0 && r.maxPlayers > 0 && r.maxPlayers != expectedMaxPlayers) continue;
            Hashtable listed = r.Listed().customProperties;
            bool fits = true;
            if (expectedCustomRoomProperties != null)
                foreach (KeyValuePair<object, object> kv in expectedCustomRoomProperties)
                    if (!listed.ContainsKey(kv.Key) || !object.Equals(listed[kv.Key], kv.Value)) fits = false;
            if (fits) { JoinOther(r); return true; }
        }
        Fail("OnPhotonRandomJoinFailed", 32760, "No open room matches.");
        return true;
    }

    /// <summary>Leaves the room (an empty room closes) and goes back to the lobby.</summary>
    public static bool LeaveRoom()
    {
        if (room == null) { Debug.LogWarning("LeaveRoom: not in a room."); return false; }
        room.players.Remove(player);
        if (room.players.Count == 0) rooms.Remove(room);
        else if (room.master == player) room.master = room.players[0];
        player.ID = -1;
        room = null;
        sceneToSync = null;
        connectionStateDetailed = ClientState.JoinedLobby;
        Queue("OnLeftRoom", none);
        Queue("OnJoinedLobby", none);
        return true;
    }

    public static void LoadLevel(string levelName) { SceneManager.LoadScene(levelName); }

    /// <summary>Clones the prefab that Resources holds under that name, owned by the local player.</summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
    {
        GameObject prefab = Resources.Load<GameObject>(prefabName);
        if (prefab == null) { Debug.LogError("PhotonNetwork.Instantiate: no prefab " + prefabName + " in Resources."); return null; }
        Own(prefab.transform, player); // every view of the clone is the local player's, and its Awake already sees it
        // The clone exists in this process only. No instantiation event goes to other clients and
        // no view IDs are allocated, both of which PUN's Instantiate does.
        GameObject clone = UnityEngine.Object.Instantiate(prefab, position, rotation) as GameObject;
        Own(prefab.transform, null);
        return clone;
    }

    static void Own(Transform t, PhotonPlayer owner)
    {
        PhotonView view = t.GetComponent<PhotonView>();
        if (view != null) view.ownerPlayer = owner;
        foreach (Transform child in t) Own(child, owner);
    }

    /// <summary>
    /// The object is destroyed at once, with no check that it belongs to this client or that this
    /// client is master, which PUN's Destroy makes. Nothing is removed on other clients.
    /// </summary>
    public static void Destroy(GameObject targetGo) { UnityEngine.Object.Destroy(targetGo); }

    public static void RemovePlayerCustomProperties(string[] customPropertiesToDelete)
    {
        if (customPropertiesToDelete == null) { player.customProperties.Clear(); return; }
        foreach (string key in customPropertiesToDelete) player.customProperties.Remove(key);
    }

    /// <summary>Host only: disconnects, forgets rooms, players and queued callbacks.</summary>
    public static void Reset()
    {
        rooms.Clear();
        pending.Clear();
        room = null;
        sceneToSync = null;
        player = new PhotonPlayer("", -1);
        connectionStateDetailed = ClientState.PeerCreated;
        automaticallySyncScene = false;
        connectedAt = 0;
        roomCounter = 0;
    }

    /// <summary>Host only: another player's open room in the lobby, playing that scene, with one player "Other"
    /// (its master, Kills and Deaths 0). All its properties are listed in the lobby; max players unlimited.</summary>
    public static void AddOtherRoom(string name, Hashtable properties, string scene)
    {
        if (Find(name) != null) { Debug.LogWarning("AddOtherRoom: a room named " + name + " exists already."); return; }
        var r = new Room(name, properties, null, 0, true, true, scene);
        r.Add(Other("Other"));
        rooms.Add(r);
    }

    /// <summary>Host only: another player of that name (Kills and Deaths 0) enters the room this client is in,
    /// unless it is full; its master stays.</summary>
    public static bool AddPlayer(string name)
    {
        if (room.IsFull) return false;
        room.Add(Other(name));
        return true;
    }

    static PhotonPlayer Other(string name)
    {
        var other = new PhotonPlayer(name, 0);
        other.customProperties["Kills"] = 0;
        other.customProperties["Deaths"] = 0;
        return other;
    }

    static Room Find(string name) { return rooms.Find(r => r.name == name); }

    static bool Ready(string operation)
    {
        if (insideLobby) return true;
        Debug.LogError(operation + " failed: the client is " + (connected ? "in a room" : "not connected") + ".");
        return false;
    }

    static void Enter(Room r)
    {
        r.Add(player);
        room = r;
        connectionStateDetailed = ClientState.Joined;
    }

    static void JoinOther(Room r)
    {
        Enter(r);
        if (automaticallySyncScene && !string.IsNullOrEmpty(r.scene)) sceneToSync = r.scene;
        Queue("OnJoinedRoom", none);
    }

    static void Fail(string callback, int code, string message)
    {
        Queue(callback, new object[] { new object[] { code, message } });
    }

    internal static bool Reaches(PhotonTargets target)
    {
        if (target == PhotonTargets.Others || target == PhotonTargets.OthersBuffered) return false;
        if (target == PhotonTargets.MasterClient) return room == null || isMasterClient;
        return true;
    }

    /// <summary>Callbacks go out at the start of the next frame.</summary>
    internal static void Queue(string callback, object[] args)
    {
        Engine.FrameStarted -= Deliver;
        Engine.FrameStarted += Deliver;
        pending.Add(new KeyValuePair<string, object[]>(callback, args));
    }

    static void Deliver()
    {
        if (pending.Count == 0) return;
        var calls = pending.ToArray();
        pending.Clear();
        foreach (var call in calls)
        {
            // As the join's answer arrives, the room's scene starts loading; OnJoinedRoom still reaches this scene.
            if (call.Key == "OnJoinedRoom" && sceneToSync != null) { SceneManager.LoadScene(sceneToSync); sceneToSync = null; }
            foreach (UnityEngine.MonoBehaviour mb in UnityEngine.Object.FindObjectsOfType<UnityEngine.MonoBehaviour>())
            {
                if (mb == null) continue;
                object[] args;
                MethodInfo m = Pick(mb.GetType(), call.Key, call.Value, false, out args);
                if (m == null) continue;
                try { Call(mb, m, args); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }

    /// <summary>The method of that name (declared on the most derived class that has one, any access) whose
    /// parameters fit the arguments; for a callback, else one without parameters.</summary>
    internal static MethodInfo Pick(Type type, string name, object[] given, bool rpc, out object[] args)
    {
        args = none;
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type t = type; t != null && t != typeof(UnityEngine.MonoBehaviour); t = t.BaseType)
        {
            MethodInfo fallback = null;
            bool declared = false;
            foreach (MethodInfo m in t.GetMethods(flags))
            {
                if (m.Name != name || (rpc && !m.IsDefined(typeof(PunRPC), true))) continue;
                declared = true;
                ParameterInfo[] ps = m.GetParameters();
                if (Fits(ps, given, out args)) return m;
                if (!rpc && ps.Length == 0) fallback = m;
            }
            if (declared) { args = none; return fallback; }
        }
        return null;
    }

    static bool Fits(ParameterInfo[] ps, object[] given, out object[] args)
    {
        args = null;
        if (ps.Length != given.Length) return false;
        var converted = new object[given.Length];
        for (int i = 0; i < ps.Length; i++)
        {
            Type t = ps[i].ParameterType;
            object a = given[i];
            if (a == null ? t.IsValueType && Nullable.GetUnderlyingType(t) == null : !t.IsInstanceOfType(a))
            {
                bool widens = (a is int || a is short || a is byte) && (t == typeof(float) || t == typeof(double) || t == typeof(long));
                if (!widens && !(a is float && t == typeof(double))) return false;
                a = Convert.ChangeType(a, t);
            }
            converted[i] = a;
        }
        args = converted;
        return true;
    }

    internal static void Call(UnityEngine.MonoBehaviour target, MethodInfo m, object[] args)
    {
        try { m.Invoke(target, args); }
        catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
    }
}
