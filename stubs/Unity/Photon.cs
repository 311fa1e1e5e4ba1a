// Stands in for Photon PUN classic (v1): the local player is alone in a room and is the master client (ID 1), or, after
// Host.PhotonClient, a client (ID 2) of a master client that is another player (ID 1). RPCs run the
// [PunRPC] method on the local view when the targets include the sender; those that reach others are kept in
// PhotonView.sentToOthers. PhotonNetwork.Instantiate copies a prefab registered with Host.RegisterPrefab; LoadLevel goes through
// SceneManager. PhotonStream is built by the host for OnPhotonSerializeView.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView => PhotonView.Get(this);
    }
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer, AllBufferedViaServer }

public class PhotonPlayer
{
    public readonly int ID;
    public PhotonPlayer(int actorID) { ID = actorID; }
    public static PhotonPlayer Find(int ID) => PhotonNetwork.playerList.FirstOrDefault(p => p.ID == ID);
}

public struct PhotonMessageInfo
{
    public readonly PhotonView photonView;
    public PhotonMessageInfo(PhotonPlayer player, int timestamp, PhotonView view) { photonView = view; }
}

public class PhotonStream
{
    readonly List<object> data;
    readonly bool write;
    int next;
    // Host: a writing stream collects what SendNext gets (read it with ToArray); a reading stream hands out data in order.
    public PhotonStream(bool isWriting, params object[] data) { write = isWriting; this.data = new List<object>(data ?? Array.Empty<object>()); }
    public bool isWriting => write;
    public void SendNext(object obj) { if (write) data.Add(obj); else Debug.LogError("Error: you cannot write/send to this stream as it's not writing."); }
    public object ReceiveNext()
    {
        if (write) { Debug.LogError("Error: you cannot read this stream for data as it's writing."); return null; }
        if (next >= data.Count) { Debug.LogError("Error: reading past the end of the stream."); return null; }
        return data[next++];
    }
    public object[] ToArray() => data.ToArray();
}

public class PhotonView : Photon.MonoBehaviour
{
    public int viewID;
    public int ownerId;

    // Host: RPCs sent to other players (targets All*, Others*), in order.
    public static readonly List<(string method, object[] args)> sentToOthers = new List<(string method, object[] args)>();

    public PhotonPlayer owner => PhotonPlayer.Find(ownerId);
    public bool isOwnerActive => ownerId != 0 && owner != null;
    public bool isMine => ownerId == PhotonNetwork.player.ID || (!isOwnerActive && PhotonNetwork.isMasterClient);

    public void TransferOwnership(int newOwnerId) { ownerId = newOwnerId; }

    public static PhotonView Get(Component component) => component.GetComponent<PhotonView>();

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        parameters ??= Array.Empty<object>();
        bool toOthers = target != PhotonTargets.MasterClient;
        bool toMe = target != PhotonTargets.Others && target != PhotonTargets.OthersBuffered;
        if (toOthers) sentToOthers.Add((methodName, parameters));
        if (toMe) Execute(methodName, parameters);
    }

    // Runs the [PunRPC] method of that name on every script of this object whose parameters fit (an optional trailing
    // PhotonMessageInfo is filled in).
    void Execute(string name, object[] args)
    {
        bool found = false;
        foreach (var mb in GetComponents<UnityEngine.MonoBehaviour>())
        {
            for (var t = mb.GetType(); t != null && t != typeof(UnityEngine.MonoBehaviour); t = t.BaseType)
            {
                var call = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.IsDefined(typeof(PunRPC), true))
                    .Select(m => (m, a: Fit(m.GetParameters(), args))).FirstOrDefault(x => x.a != null);
                if (call.m == null) continue;
                call.m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, call.a, null);
                found = true;
                break;
            }
        }
        if (!found) Debug.LogError($"PhotonView with ID {viewID} has no method \"{name}\" marked with the [PunRPC](C#) or @PunRPC(JS) property! Args: {string.Join(", ", args.Select(a => a?.GetType().Name ?? "null"))}");
    }

    object[] Fit(ParameterInfo[] ps, object[] args)
    {
        bool Ok(int i) => args[i] == null ? !ps[i].ParameterType.IsValueType : ps[i].ParameterType.IsInstanceOfType(args[i]);
        int n = ps.Length;
        if (n == args.Length + 1 && ps[n - 1].ParameterType == typeof(PhotonMessageInfo)) n--;
        else if (n != args.Length) return null;
        for (int i = 0; i < n; i++) if (!Ok(i)) return null;
        if (n == ps.Length) return args;
        return args.Concat(new object[] { new PhotonMessageInfo(PhotonNetwork.player, 0, this) }).ToArray();
    }
}

public static class PhotonNetwork
{
    internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    static PhotonPlayer local = new PhotonPlayer(1), master = local;
    static int lastViewId;

    public static PhotonPlayer player => local;
    public static PhotonPlayer masterClient => master;
    public static bool isMasterClient => local == master;
    public static PhotonPlayer[] playerList => local == master ? new[] { local } : new[] { master, local };

    // Copies the prefab registered under that name (Host.RegisterPrefab); its PhotonViews get new view IDs and the local owner
    // before their Awake runs, then OnPhotonInstantiate(PhotonMessageInfo) is sent to its scripts.
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
    {
        if (!prefabs.TryGetValue(prefabName, out var prefab) || prefab == null)
        {
            Debug.LogError($"Failed to Instantiate prefab: {prefabName}. Verify the Prefab is in a Resources folder (and not in a subfolder)");
            return null;
        }
        var views = prefab.GetComponentsInChildren<PhotonView>(true);
        var saved = views.Select(v => (v.viewID, v.ownerId)).ToArray();
        foreach (var v in views) { v.viewID = local.ID * 1000 + ++lastViewId; v.ownerId = local.ID; }
        GameObject go;
        try { go = UnityEngine.Object.Instantiate(prefab, position, rotation); }
        finally
        {
            for (int i = 0; i < views.Length; i++)
                (views[i].viewID, views[i].ownerId) = saved[i];
        }
        var info = new PhotonMessageInfo(local, 0, go.GetComponent<PhotonView>());
        Host.Send(go, "OnPhotonInstantiate", info);
        return go;
    }

    public static void LoadLevel(string levelName) => SceneManager.LoadScene(levelName);
    public static void SendOutgoingCommands() { }

    internal static void MakeClient() { master = new PhotonPlayer(1); local = new PhotonPlayer(2); }

    internal static void Reset()
    {
        prefabs.Clear();
        PhotonView.sentToOthers.Clear();
        lastViewId = 0;
        local = master = new PhotonPlayer(1);
    }
}
