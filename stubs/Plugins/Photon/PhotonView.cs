// Stand-in for Photon PUN's networked scripts: Photon.MonoBehaviour, PhotonView with its RPCs, PhotonStream, PhotonMessageInfo, PunRPC.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
    }
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public class PhotonView : Photon.MonoBehaviour
{
    internal PhotonPlayer ownerPlayer;

    /// <summary>The player who instantiated this object; null for a scene object.</summary>
    public PhotonPlayer owner { get { return ownerPlayer; } }

    /// <summary>Owned by the local player, or a scene object while this client is master or not in a room.</summary>
    public bool isMine
    {
        get { return ownerPlayer == null ? PhotonNetwork.room == null || PhotonNetwork.isMasterClient : ownerPlayer.isLocal; }
    }

    /// <summary>Calls every [PunRPC] method of that name whose parameters fit, on each script of this object,
    /// when the targets include this client (MasterClient: while master, or not in a room; Others: nobody here).</summary>
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (!PhotonNetwork.Reaches(target)) return;
        object[] given = parameters ?? new object[0];
        bool called = false;
        foreach (UnityEngine.MonoBehaviour script in GetComponents<UnityEngine.MonoBehaviour>())
        {
            object[] args;
            MethodInfo m = PhotonNetwork.Pick(script.GetType(), methodName, given, true, out args);
            if (m == null) continue;
            called = true;
            PhotonNetwork.Call(script, m, args);
        }
        if (!called)
        {
            var types = new List<string>();
            foreach (object a in given) types.Add(a == null ? "null" : a.GetType().Name);
            Debug.LogError("RPC " + methodName + ": no [PunRPC] method on " + gameObject.name + " takes (" + string.Join(", ", types) + ").");
        }
    }
}

/// <summary>A queue of values: the writing side's SendNext calls come out of the reading side's ReceiveNext in order.</summary>
public class PhotonStream
{
    readonly Queue<object> data;

    public PhotonStream(bool write, object[] incoming)
    {
        isWriting = write;
        data = new Queue<object>(incoming ?? new object[0]);
    }

    public bool isWriting { get; private set; }
    public int Count { get { return data.Count; } }

    public void SendNext(object obj)
    {
        if (!isWriting) { Debug.LogError("SendNext on a reading stream."); return; }
        data.Enqueue(obj);
    }

    public object ReceiveNext()
    {
        if (isWriting) { Debug.LogError("ReceiveNext on a writing stream."); return null; }
        return data.Count > 0 ? data.Dequeue() : null;
    }

    /// <summary>The values in order, e.g. to make the reading side: new PhotonStream(false, writer.ToArray()).</summary>
    public object[] ToArray() { return data.ToArray(); }
}

public struct PhotonMessageInfo
{
    public readonly PhotonPlayer sender;
    public readonly double timestamp;

    public PhotonMessageInfo(PhotonPlayer sender, double timestamp)
    {
        this.sender = sender;
        this.timestamp = timestamp;
    }
}
