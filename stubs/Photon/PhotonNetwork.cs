// Stand-in for the Photon PUN client and the Photon cloud: an in-process cloud of rooms and
// players. Replies and callbacks reach the active scripts by name on later frames, as PUN's do.
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;

public enum ClientState { PeerCreated, ConnectingToNameServer, ConnectedToNameServer, ConnectedToMaster, Joining, Joined, Leaving, Disconnecting, Disconnected }

public static class PhotonNetwork
{
    static List<Room> rooms = new List<Room>();
    static string version;

    /// <summary>Host hook: the master server does not answer, so a connection stays on the name server.</summary>
    public static bool masterUnreachable;
    public static bool offlineMode;
    public static ClientState connectionStateDetailed { get; private set; }
    public static PhotonPlayer player { get; private set; } = new PhotonPlayer();
    public static Room room { get; private set; }

    public static ConnectionState connectionState =>
        connectionStateDetailed == ClientState.PeerCreated || connectionStateDetailed == ClientState.Disconnected ? ConnectionState.Disconnected
        : connectionStateDetailed == ClientState.ConnectingToNameServer ? ConnectionState.Connecting
        : connectionStateDetailed == ClientState.Disconnecting ? ConnectionState.Disconnecting
        : ConnectionState.Connected;

    public static bool connected => connectionState == ConnectionState.Connected;
    public static string playerName { get => player.NickName; set => player.NickName = value; }
    public static bool isMasterClient => room != null && room.master == player;
    public static PhotonPlayer[] otherPlayers => room == null ? new PhotonPlayer[0] : room.players.Where(p => p != player).ToArray();
    public static int countOfPlayers => (connected ? 1 : 0) + rooms.Sum(r => r.players.Count(p => p != player));

    internal static void Reset()
    {
        rooms.Clear();
        version = null;
        masterUnreachable = offlineMode = false;
        connectionStateDetailed = ClientState.PeerCreated;
        player = new PhotonPlayer();
        room = null;
    }

    static void Later(ClientState from, ClientState to, params string[] callbacks) => Host.Later(() =>
    {
        if (connectionStateDetailed != from) return;
        connectionStateDetailed = to;
        foreach (string c in callbacks) Host.Broadcast(c);
    });

    public static bool ConnectUsingSettings(string gameVersion)
    {
        version = gameVersion;
        connectionStateDetailed = ClientState.ConnectingToNameServer;
        Later(ClientState.ConnectingToNameServer, ClientState.ConnectedToNameServer, "OnConnectedToPhoton");
        Host.Later(() => { if (!masterUnreachable) Later(ClientState.ConnectedToNameServer, ClientState.ConnectedToMaster, "OnConnectedToMaster"); });
        return true;
    }

    public static void Disconnect()
    {
        if (!connected && connectionState != ConnectionState.Connecting) return;
        Leave();
        connectionStateDetailed = ClientState.Disconnecting;
        Host.Later(() => room = null);
        Later(ClientState.Disconnecting, ClientState.Disconnected, "OnDisconnectedFromPhoton");
    }

    public static bool LeaveRoom()
    {
        if (room == null) return false;
        Leave();
        connectionStateDetailed = ClientState.Leaving;
        Host.Later(() => { room = null; Host.Broadcast("OnLeftRoom"); });
        Later(ClientState.Leaving, ClientState.ConnectedToMaster, "OnConnectedToMaster");
        return true;
    }

    static void Leave()
    {
        if (room == null || !room.players.Remove(player)) return;
        if (room.players.Count == 0) rooms.Remove(room);
        else if (room.master == player) room.master = room.players[0];
    }

    /// <summary>Visible rooms of this client's game version, with only their lobby properties.</summary>
    public static RoomInfo[] GetRoomList() => connectionStateDetailed != ClientState.ConnectedToMaster ? new RoomInfo[0] :
        rooms.Where(r => r.visible && r.version == version).Select(r =>
        {
            var info = new RoomInfo { name = r.name, playerCount = r.players.Count, maxPlayers = r.maxPlayers };
            foreach (string key in r.lobbyKeys.Where(r.customProperties.ContainsKey)) info.customProperties[key] = r.customProperties[key];
            return info;
        }).ToArray();

    public static bool CreateRoom(string roomName, RoomOptions options, TypedLobby lobby)
    {
        if (connectionStateDetailed != ClientState.ConnectedToMaster) return false;
        if (rooms.Any(r => r.name == roomName)) return Refuse("OnPhotonCreateRoomFailed", "a room named " + roomName + " exists already");
        Room made = Open(roomName, version, options ?? new RoomOptions(), player);
        Enter(made, "OnCreatedRoom", "OnJoinedRoom");
        return true;
    }

    public static bool JoinRoom(string roomName)
    {
        if (connectionStateDetailed != ClientState.ConnectedToMaster) return false;
        Room r = rooms.FirstOrDefault(x => x.name == roomName);
        if (r == null || !r.open || r.maxPlayers > 0 && r.players.Count >= r.maxPlayers)
            return Refuse("OnPhotonJoinRoomFailed", r == null ? "no room named " + roomName : "the room " + roomName + " is full or closed");
        r.players.Add(player);
        Enter(r, "OnJoinedRoom");
        return true;
    }

    static bool Refuse(string callback, string why)
    {
        Debug.Log("Photon: " + why);
        Host.Later(() => Host.Broadcast(callback, (object)new object[] { why }));
        return false;
    }

    static void Enter(Room r, params string[] callbacks)
    {
        connectionStateDetailed = ClientState.Joining;
        Host.Later(() => room = r);
        Later(ClientState.Joining, ClientState.Joined, callbacks);
    }

    static Room Open(string roomName, string gameVersion, RoomOptions options, PhotonPlayer first)
    {
        var r = new Room
        {
            name = roomName, version = gameVersion, maxPlayers = options.MaxPlayers, visible = options.IsVisible, open = options.IsOpen,
            lobbyKeys = options.CustomRoomPropertiesForLobby ?? new string[0], master = first
        };
        r.SetCustomProperties(options.CustomRoomProperties);
        r.players.Add(first);
        rooms.Add(r);
        return r;
    }

    /// <summary>Host hook: another player joins a room, making it first when options are given and
    /// it is missing. False when the room is missing, full or closed.</summary>
    public static bool OtherJoins(string nickName, Hashtable playerProps, string roomName, RoomOptions create = null, string gameVersion = null)
    {
        var other = new PhotonPlayer { NickName = nickName };
        other.SetCustomProperties(playerProps);
        Room r = rooms.FirstOrDefault(x => x.name == roomName);
        if (r == null && create != null) return Open(roomName, gameVersion ?? version, create, other) != null;
        if (r == null || !r.open || r.maxPlayers > 0 && r.players.Count >= r.maxPlayers) return false;
        r.players.Add(other);
        if (r == room) Host.Later(() => Host.Broadcast("OnPhotonPlayerConnected", other));
        return true;
    }

    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
    {
        GameObject go = Object.Instantiate((GameObject)Resources.Load(prefabName), position, rotation);
        foreach (PhotonView view in go.GetComponentsInChildren<PhotonView>()) view.owner = player;
        return go;
    }

    public static void LoadLevel(string levelName) => Application.LoadLevel(levelName);
}
