/*
 * Drives the Photon matchmaking screen. Start connects with version; on reaching the master server
 * the client either publishes its saved block layout or, when leav is set, disconnects and loads
 * DevMap. Update fills the room list once rooms appear, and create or room_connect enter a room.
 * On joining, CreatePlayerObject claims the first players_ui slot not held by another player's
 * spawn property, and once enough slots are taken the level RPC loads the scene picked by the
 * room's mp index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ExitGames.Client.Photon;
using CodeStage.AntiCheat.ObscuredTypes;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class MatchMaking : Photon.PunBehaviour {

    public RectTransform trans;
    public GameObject player_text;
    public InputField inp;
    public Player_ui[] players_ui;
    public Text con;
    /// <summary>
    /// Count of slots held by other players that starts the level load in CreatePlayerObject.
    /// </summary>
    public int zapusk;
    public GameObject but;
    private string conect;
    public Text players;
    bool listplayer = false;
    string mode = "DM";
    /// <summary>
    /// Toggled by left and leftt; OnConnectedToMaster reads it to choose between staying in the
    /// lobby and returning to DevMap.
    /// </summary>
    public bool leav;
    public string[] Level_name;
    public Transform list;
    public GameObject list_obj;
    public InputField inpu;
    public GameObject listgl;

    public string version = "1.3";
    float time = 3f;
    public void OnDisconnectedFromPhoton()
    {
        Debug.Log("Disconnected..");
    }
    public void mode_ins(string mods)
    {
        mode = mods;
    }
    void Start ()
    {
        Resources.UnloadUnusedAssets();
        // Appends a random number from 1 to 998 to the room name field, e.g. abc becomes abc417.
        inpu.text+= string.Empty + UnityEngine.Random.Range(1, 999);
        if (PhotonNetwork.connected)
        {
            PhotonNetwork.Disconnect();
        }
        PhotonNetwork.offlineMode = false;
        PhotonNetwork.ConnectUsingSettings(version);
    }
    void FixedUpdate () {
        // Starts a check on every physics step while on the name server; each check waits 1.5 s
        // and tests again.
        if (PhotonNetwork.connectionStateDetailed.ToString() == "ConnectedToNameServer")
        {
            StartCoroutine(check_name_server());
            
        }
    }
    IEnumerator check_name_server()
    {
        yield return new WaitForSeconds(1.5f);
        if (PhotonNetwork.connectionStateDetailed.ToString() == "ConnectedToNameServer")
        {
            // Still stuck after the wait, so left(false) runs; from this state it takes its last
            // branch, disconnects and loads DevMap.
            left(false);
        }
    }
    void OnConnectedToMaster ()
    {
        if (!leav)
        {
            join_ui();
        }
        else
        {
            PhotonNetwork.Disconnect();
            Application.LoadLevel("DevMap");
        }
        Debug.Log("oioi");
    }
    void Update()
    {
        if(PhotonNetwork.connectionStateDetailed.ToString() == "Joined")
        {

        }
        else if(PhotonNetwork.countOfPlayers.ToString() != null)
            players.text = "Online: " + PhotonNetwork.countOfPlayers;
        if (PhotonNetwork.GetRoomList().Length != 0 && !listplayer)
        {
            // Latches so rooms() runs only once per instance, on the first frame the room list is
            // non-empty.
            listplayer = true;
            rooms();
        }
    }
    void OnConnectedToPhoton()
    {
        Hashtable hash = new Hashtable();
        string bl = ObscuredPrefs.GetString("blocks");
        hash["block"] = bl;
        PhotonNetwork.player.SetCustomProperties(hash);
        con.text = string.Empty;
        Debug.Log("OnJoinedLobby");
    }
    public void join_ui()
    {
        Hashtable hash = new Hashtable();
        string bl = ObscuredPrefs.GetString("blocks");
        hash["block"] = bl;
        PhotonNetwork.player.SetCustomProperties(hash);
        con.text = string.Empty;
        Debug.Log("OnJoinedLobby");
    }
    public void room_connect(string name_r)
    {
        PhotonNetwork.JoinRoom(name_r);
    }
    void rooms()
    {
        RoomInfo[] ro = PhotonNetwork.GetRoomList();
        Debug.Log(ro.Length);
        foreach (RoomInfo room in ro)
        {
            GameObject item = Instantiate(list_obj);
            item.transform.parent = list;
            item.transform.localScale = new Vector3(1, 1, 1);
            Room_set room_info = item.GetComponent<Room_set>();
            int map;
            // index_of guards the cast, so a missing or non-int mp leaves the Map text unchanged.
            if (index_of(room.customProperties["mp"], Level_name.Length, out map))
                room_info.Map.text = Level_name[map];
            if (room.customProperties["gm"] != null)
                room_info.Rezhim.text = (string)room.customProperties["gm"];
            room_info.player_onl.text = room.playerCount.ToString() + "/" + room.maxPlayers.ToString();
            room_info.RoomName.text = room.name;
            room_info.mm = this;
        }
    }
    void OnPhotonRandomJoinFailed()
    {
        Debug.Log("OnJoinRandomFailed");
        // Falls back to a new 6-player room named Room0 to Room999, keeping a departed player's
        // slot for 20 s.
        PhotonNetwork.CreateRoom("Room" + UnityEngine.Random.Range(0, 1000), new RoomOptions() { MaxPlayers = 6, PlayerTtl = 20000 }, null);
    }
    public void create(int lvl)
    {
        var roomOptions = new RoomOptions();
        roomOptions.IsOpen = true;
        roomOptions.IsVisible = true;
        // Only these keys reach the lobby room list, which rooms() reads for map and mode.
        roomOptions.CustomRoomPropertiesForLobby = new[] { "mp", "gm", "gs" };

        roomOptions.MaxPlayers = 6;
        // mp is the Level_name index that level() later loads; gm is the mode chosen through
        // mode_ins.
        roomOptions.CustomRoomProperties = new Hashtable() { { "mp", lvl }, { "gm", mode } };

        PhotonNetwork.CreateRoom(inpu.text, roomOptions, null);
    }
    void set_spawn(PhotonPlayer player, int position)
    {
        Hashtable customProps = new Hashtable() { { "spawn", position } };
        player.SetCustomProperties(customProps);
        
    }
    void OnCreatedRoom()
    {
        listgl.SetActive(false);
        con.text = "Loading...";
        // Only the master client sets gs to Lobby; the gm and mt update below runs on every client
        // that gets here.
        if (PhotonNetwork.isMasterClient) {
            PhotonNetwork.room.SetCustomProperties(new Hashtable() { { "gs", "Lobby" } });
        }
            PhotonNetwork.room.SetCustomProperties(new Hashtable() { { "gm", mode }, { "mt", 3 } });

    }
    void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
        
    }
    void OnPhotonPlayerDisconnected(PhotonPlayer disconnectedPlayer)
    {
        
    }

    void OnJoinedRoom()
    {
        PhotonNetwork.playerName = ObscuredPrefs.GetString("PlayerNam");
        for (int i = 0; i < players_ui.Length; i++)
        {
            // Clears all slot flags so CreatePlayerObject rebuilds them from the players now in
            // the room.
            players_ui[i].yes = false;
        }
        CreatePlayerObject();
        StartCoroutine(wait());
    }
    /// <summary>
    /// After 4 s, if the client is still in the room, it leaves, waits until no room is reported
    /// and loads build scene 1.
    /// </summary>
    IEnumerator wait()
    {
        yield return new WaitForSeconds(4f);
        if (PhotonNetwork.connectionStateDetailed.ToString() == "Joined")
        {
            PhotonNetwork.LeaveRoom();
            PhotonNetwork.Disconnect();
            while (PhotonNetwork.room != null)
            {
                yield return 0;
            }
            Application.LoadLevel(1);
        }
    }
    public void leftt()
    {
        if (PhotonNetwork.connectionStateDetailed.ToString() == "Joined")
        {
            leav = !leav;
            PhotonNetwork.LeaveRoom();
        }
        PhotonNetwork.Disconnect();
        Application.LoadLevel("MatchMaking");
    }
    public void left(bool rep)
    {
        // Leaving returns the client to the master server, where OnConnectedToMaster sees leav now
        // true (if it was false) and loads DevMap.
        if (PhotonNetwork.connectionStateDetailed.ToString() == "Joined")
        {
            leav = !leav;
            PhotonNetwork.LeaveRoom();
        }
        else if (PhotonNetwork.connectionStateDetailed.ToString() == "ConnectedToMaster")
        {
            leav = !leav;
            OnConnectedToMaster();
        }
        else
        {
            PhotonNetwork.Disconnect();
            if (rep)
                Application.LoadLevel("MatchMaking");
            else
                Application.LoadLevel("DevMap");
        }
    }
    void OnLeftRoom()
    {
        Debug.Log("343");
    }
    void CreatePlayerObject()
    {
        foreach (PhotonPlayer player in PhotonNetwork.otherPlayers)
        {
            int num;
            if (index_of(player.customProperties["spawn"], players_ui.Length, out num))
                players_ui[num].yes = true;
            Debug.Log(player.NickName);
        }
        int slot = 0;
        bool claimed = false;
        // Claims the first free slot, e.g. others in 0 and 2 give slot 1, and spawns the networked
        // name label there; with every slot held nothing is spawned.
        while (claimed == false && slot < players_ui.Length)
        {
            if (players_ui[slot].yes == false)
            {
                claimed = true;
                set_spawn(PhotonNetwork.player, slot);
                GameObject player = PhotonNetwork.Instantiate(player_text.name, players_ui[slot].gameObject.transform.position, Quaternion.identity, 0);
                player.GetComponent<Text>().text = PhotonNetwork.playerName;
                players_ui[slot].name_text = player;
            }
            slot++;
        }
        int taken = 0;
        for(int i = 0; i < players_ui.Length; i++)
        {
            if(players_ui[i].yes == true)
            {
                taken++;
            }
        }
        // taken counts only slots flagged for other players, because the local claim above never
        // sets yes.
        if (taken >= zapusk)
        {
            if (PhotonNetwork.isMasterClient)
            {
                PhotonNetwork.room.SetCustomProperties(new Hashtable() { { "gs", "InGame" } });
            }
            Debug.Log("aga");
            // PhotonTargets.All makes every client, this one included, run level() and load the
            // map.
            photonView.RPC("level",PhotonTargets.All);
        } 
    }
    [PunRPC]
    void level(PhotonMessageInfo info)
    {
        int map;
        if (index_of(PhotonNetwork.room.customProperties["mp"], Level_name.Length, out map))
            PhotonNetwork.LoadLevel(Level_name[map]);
    }

    bool index_of(object value, int length, out int index)
    {
        // Non-int values, null included, become -1 and fail; with length 5, index 2 passes and 5
        // does not.
        index = value is int ? (int)value : -1;
        return index >= 0 && index < length;
    }

    void OnApplicationQuit()
    {
        PhotonNetwork.LeaveRoom();
    }
}
