// Stand-in for the Photon PUN client's types: properties, players, rooms, views, RPCs and teams.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ExitGames.Client.Photon;
using UnityEngine;

namespace ExitGames.Client.Photon
{
    /// <summary>A missing key reads as null.</summary>
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key] { get => TryGetValue(key, out object v) ? v : null; set => base[key] = value; }

        /// <summary>Custom properties merge: a null value removes its key.</summary>
        internal void Merge(Hashtable props)
        {
            foreach (var p in props ?? new Hashtable())
                if (p.Value == null) Remove(p.Key); else base[p.Key] = p.Value;
        }
    }
}

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView => GetComponent<PhotonView>();
    }

    public class PunBehaviour : MonoBehaviour { }
}

public class PhotonPlayer
{
    public string NickName;
    public Hashtable customProperties = new Hashtable();
    /// <summary>
    /// This merges into the local table only, unlike PUN, which also sends the change to the server
    /// for the other players.
    /// </summary>
    public void SetCustomProperties(Hashtable props) => customProperties.Merge(props);
}

public class RoomInfo
{
    public string name;
    public Hashtable customProperties = new Hashtable();
    public int playerCount;
    public byte maxPlayers;
}

public class Room : RoomInfo
{
    internal string version;
    internal bool visible, open;
    internal string[] lobbyKeys;
    internal List<PhotonPlayer> players = new List<PhotonPlayer>();
    internal PhotonPlayer master;

    public void SetCustomProperties(Hashtable props) => customProperties.Merge(props);
}

public class RoomOptions
{
    public bool IsOpen = true, IsVisible = true;
    public byte MaxPlayers;
    public int PlayerTtl;
    public Hashtable CustomRoomProperties;
    public string[] CustomRoomPropertiesForLobby;
}

public class TypedLobby { }

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer, AllBufferedViaServer }

public class PunRPC : Attribute { }

public struct PhotonMessageInfo
{
    public PhotonPlayer sender;
}

public class PhotonStream { }

public class PhotonView : UnityEngine.MonoBehaviour
{
    /// <summary>Null for a view of the scene, which the master client controls.</summary>
    public PhotonPlayer owner;
    public bool isMine => owner == null ? PhotonNetwork.isMasterClient : owner == PhotonNetwork.player;

    /// <summary>Runs the [PunRPC] method here when this client is among the targets; the other
    /// players are simulated by the cloud and run no scripts.</summary>
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        // Nothing goes over the network here: only this client's own scripts run the call, and
        // they run it at once, even for the ViaServer targets, which PUN sends through the server
        // first. Buffered calls are not kept for players who join later.
        if (target == PhotonTargets.Others || target == PhotonTargets.OthersBuffered || target == PhotonTargets.MasterClient && !PhotonNetwork.isMasterClient)
            return;
        var info = new PhotonMessageInfo { sender = PhotonNetwork.player };
        foreach (UnityEngine.MonoBehaviour m in gameObject.GetComponents<UnityEngine.MonoBehaviour>())
        {
            MethodInfo rpc = m.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (rpc != null && rpc.IsDefined(typeof(PunRPC)))
                Host.Send(m, methodName, rpc.GetParameters().Length > parameters.Length ? parameters.Append(info).ToArray() : parameters);
        }
    }
}

public class PunTeams
{
    public enum Team : byte { none, red, blue }
}

public static class TeamExtensions
{
    public static void SetTeam(this PhotonPlayer player, PunTeams.Team team) =>
        player.SetCustomProperties(new Hashtable { { "team", (byte)team } });
}
