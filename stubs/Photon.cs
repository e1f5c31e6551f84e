// Stand-in for Photon PUN classic, a game's networking service, for one client: PUN's offline room,
// views, RPCs that run on this client, and network instantiation from prefabs that the host part
// registers under their Resources path. Nothing goes over a network.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView => GetComponent<PhotonView>();
    }
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public enum PhotonTargets { All }

public class PhotonPlayer
{
    public int ID = -1;
    public string name = "";
}

public class PhotonView : Photon.MonoBehaviour
{
    /// <summary>False on the copy of another client's object.</summary>
    public bool isMine = true;

    /// <summary>Calls the [PunRPC] method of that name on this object's scripts, on every client (here: this one).</summary>
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        foreach (UnityEngine.MonoBehaviour mb in gameObject.components.OfType<UnityEngine.MonoBehaviour>().ToList())
        {
            MethodInfo m = mb.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null && m.IsDefined(typeof(PunRPC))) m.Invoke(mb, parameters);
        }
    }
}

public static class PhotonNetwork
{
    public static bool offlineMode;
    public static bool inRoom { get; private set; }
    public static PhotonPlayer player = new PhotonPlayer();

    /// <summary>The host part's prefabs, by Resources path.</summary>
    public static readonly Dictionary<string, GameObject> resources = new Dictionary<string, GameObject>();

    /// <summary>Offline mode only: the room is this client's, which is player 1.</summary>
    public static bool CreateRoom(string roomName)
    {
        if (!offlineMode) return false;
        inRoom = true;
        player.ID = 1;
        return true;
    }

    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
    {
        GameObject go = UnityEngine.Object.Instantiate(resources[prefabName]);
        go.transform.localPosition = position;
        go.transform.localRotation = rotation;
        return go;
    }

    public static void Destroy(GameObject go) => UnityEngine.Object.Destroy(go);

    internal static void Clear()
    {
        offlineMode = false;
        inRoom = false;
        player = new PhotonPlayer();
        resources.Clear();
    }
}
