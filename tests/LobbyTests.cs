/*
 * Drives the menu, the leaderboard, the matchmaking lobby and the Desert map from start to finish.
 * Each test reaches the menu through Menu, issues text commands with Play.Do, and then checks
 * scene objects, PhotonNetwork room and player properties, and the PlayFab account. Room sets up a
 * room with other joiners before the lobby scene loads, so the lobby already lists it on entry.
 * The tests share static engine and service state, which is why the assembly runs them one at a
 * time.
 */
using System;
using System.Linq;
using ExitGames.Client.Photon;
using PlayFab;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static OnScreen;

/// <summary>The menu, the lobby and a map, run through the example.</summary>
public class LobbyTests
{

    /// <summary>
    /// Shared first step: a fresh start, with the name Alice typed into name_input and confirmed,
    /// leaves the player in the menu as Alice.
    /// </summary>
    static void Menu()
    {
        Play.Start();
        Play.Do("type name_input Alice", "click ok");
    }

    /// <summary>
    /// Makes spawns.Length other players (Olga0, Olga1 and so on) join room name with version 1.3,
    /// each carrying its spawn as a player property. mp, gm and gs are listed for the lobby, while
    /// mt stays a room-only property. For example, Room("Arena", 2, 0) adds one joiner on slot 0,
    /// shown as 1/2.
    /// </summary>
    static void Room(string name, byte max, params object[] spawns)
    {
        var options = new RoomOptions { MaxPlayers = max, CustomRoomPropertiesForLobby = new[] { "mp", "gm", "gs" } };
        options.CustomRoomProperties = new Hashtable { { "mp", 0 }, { "gm", "DM" }, { "gs", "Lobby" }, { "mt", 3 } };
        for (int i = 0; i < spawns.Length; i++) PhotonNetwork.OtherJoins("Olga" + i, new Hashtable { { "spawn", spawns[i] } }, name, options, "1.3");
    }

    [Fact]
    public void The_leaderboard_lists_the_top_20_by_kills_with_the_own_row_green()
    {
        Menu();
        Play.Do("click leaders");
        // The own row is read before any statistic is set, so it shows Kills and 0; the same
        // object is checked again after the refresh.
        Leader_info own = Find<leader_set>().Player_info;
        Assert.Equal("Kills", own.name.text);
        Assert.Equal("0", own.value.text);
        Account.Statistics["Kills"] = 25;
        // Twenty more accounts with 0 to 19 kills push the ranking past twenty entries, so the
        // list must stop at twenty. Alice's 25 puts her second behind Ivan, and her row at index 1
        // is the green one.
        for (int i = 0; i < 20; i++) PlayFabService.Player("extra-" + i).Statistics["Kills"] = i;
        Play.Do("click leaders");
        Leader_info[] rows = GameObject.Find("list").GetComponentsInChildren<Leader_info>();
        Assert.Equal(20, rows.Length);
        Assert.Equal(new[] { "Ivan", "Alice", "Olga" }, rows.Take(3).Select(r => r.name.text));
        Assert.Equal(Color.green, rows[1].name.color);
        Assert.Equal("25", own.value.text);
        Assert.False(Shown("load"));
    }

    [Fact]
    public void A_refused_leaderboard_shows_the_error_in_the_load_text()
    {
        Menu();
        // The service is reset after the menu is reached, so the leaderboard request is expected
        // to be refused, with its message landing in the load text.
        PlayFabService.Reset();
        Play.Do("click leaders");
        Assert.Contains("log in", Text("load"));
    }

    [Fact]
    public void The_orbit_camera_turns_by_touch_zooms_within_limits_and_swings_back()
    {
        Menu();
        Play.Do("load Desert", "drag 2 -1");
        Transform cam = Camera.main.transform;
        // A drag of (2, -1) is expected to pitch the camera 2.4 degrees and yaw it 10. Comparing
        // the ToString output compares at two decimals, which hides float noise.
        Assert.Equal(new Vector3(2.4f, 10, 0).ToString(), cam.eulerAngles.ToString());
        VehicleCamera orbit = Find<VehicleCamera>();
        // Both scrolls end on a limit of the orbit distance: 5 going in and 20 going out.
        Play.Do("scroll 1");
        Assert.Equal(5, orbit.distance);
        Play.Do("scroll -10");
        Assert.Equal(20, orbit.distance);
        GameObject.Find("car").transform.rotation = Quaternion.Euler(0, 90, 0);
        Play.Do("click camera", "wait 3");
        Assert.InRange(cam.eulerAngles.y, 89, 90);
        // ClampAngle wraps by 360 only once before clamping. So 370 gives 10, -370 gives -10, and
        // 725 gives 365, which the upper limit cuts to 80.
        Assert.Equal(10, VehicleCamera.ClampAngle(370, -20, 80));
        Assert.Equal(-10, VehicleCamera.ClampAngle(-370, -20, 80));
        Assert.Equal(80, VehicleCamera.ClampAngle(725, -20, 80));
    }

    [Fact]
    public void Music_plays_quietly_in_the_first_two_scenes_only()
    {
        Menu();
        Play.Do("wait 0.1");
        Assert.Equal(0.2f, Find<AudioSource>().volume);
        Play.Do("load Desert");
        Assert.Equal(0f, Find<AudioSource>().volume);
    }

    [Fact]
    public void The_menu_sends_a_connected_player_to_the_workshop_and_shows_its_panels_otherwise()
    {
        Menu();
        // Without a connection the menu shows both offline panels. Once the player has been
        // through MatchMaking, a return to the menu goes on to DevMap and disconnects from Photon.
        Assert.True(Shown("no_connection") && Shown("offline_menu"));
        Play.Do("load MatchMaking", "wait 1", "load menu", "wait 1");
        Assert.Equal("DevMap", Application.loadedLevelName);
        Assert.Equal(ConnectionState.Disconnected, PhotonNetwork.connectionState);
    }

    [Fact]
    public void The_lobby_lists_visible_rooms_of_its_version_with_their_lobby_properties()
    {
        Menu();
        Room("Arena", 2, 0);
        PhotonNetwork.OtherJoins("Petr", null, "Old", new RoomOptions(), "1.2");
        PhotonNetwork.OtherJoins("Olga", null, "Hidden", new RoomOptions { IsVisible = false });
        Play.Do("load MatchMaking", "wait 1");
        // The Online count includes all four players (Alice, Olga0, Petr and Olga), across
        // versions and hidden rooms. Only Arena gets a row, because Old is on version 1.2 and
        // Hidden is not visible.
        Assert.Equal("Online: 4", Text("online"));
        Room_set row = Find<Room_set>();
        Assert.Equal(new[] { "Arena", "Desert", "DM", "1/2" }, new[] { row.RoomName, row.Map, row.Rezhim, row.player_onl }.Select(t => t.text));
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Room_set>());
        // mt is absent from the listed room because only mp, gm and gs were named for the lobby.
        Assert.Null(PhotonNetwork.GetRoomList()[0].customProperties["mt"]);
    }

    [Fact]
    public void A_new_room_is_listed_with_its_map_and_mode_and_its_maker_takes_the_blue_slot_0()
    {
        Menu();
        // create 0 makes the room with mp 0, and its maker takes spawn 0; slot 0 is even, so both
        // the label colour and the team are blue.
        Play.Do("load MatchMaking", "wait 1", "type room_name Garage", "click mode TDM", "click create 0");
        Room room = PhotonNetwork.room;
        Assert.Equal("Garage", room.name);
        Assert.Equal(new object[] { 0, "TDM", "Lobby", 3 }, new[] { "mp", "gm", "gs", "mt" }.Select(k => room.customProperties[k]));
        Assert.Equal(0, PhotonNetwork.player.customProperties["spawn"]);
        ui_text label = Find<ui_text>();
        Assert.Equal("slot_0", label.transform.parent.name);
        Assert.Equal(Color.blue, label.GetComponent<Text>().color);
        Assert.Equal((byte)PunTeams.Team.blue, PhotonNetwork.player.customProperties["team"]);
        Assert.Equal("Alice", label.GetComponent<Text>().text);
    }

    [Fact]
    public void Joining_by_a_row_claims_the_first_free_slot_and_enough_players_start_the_map()
    {
        Menu();
        Room("Arena", 2, 0);
        // Arena has two seats and Olga0 holds slot 0, so the join takes slot 1 and fills the room.
        // That starts the map, while gs still reads Lobby.
        Play.Do("load MatchMaking", "wait 1", "click join");
        Assert.Equal(1, PhotonNetwork.player.customProperties["spawn"]);
        Assert.Equal("Desert", Application.loadedLevelName);
        Assert.Equal("Lobby", PhotonNetwork.room.customProperties["gs"]);
    }

    [Fact]
    public void Slots_held_by_int_spawns_only_count_and_odd_slots_are_red()
    {
        Menu();
        Room("Arena", 3, 0, "1");
        Play.Do("load MatchMaking", "wait 1");
        // The spawn "1" is a string, so it does not hold slot 1 and the join takes that slot. With
        // zapusk set to 2 before the join, the map is not started.
        Find<MatchMaking>().zapusk = 2;
        Play.Do("click join");
        Assert.Equal(1, PhotonNetwork.player.customProperties["spawn"]);
        Assert.Equal("MatchMaking", Application.loadedLevelName);
        Assert.Equal(Color.red, Find<ui_text>().GetComponent<Text>().color);
        Assert.Equal((byte)PunTeams.Team.red, PhotonNetwork.player.customProperties["team"]);
    }

    [Fact]
    public void A_full_room_refuses_a_join()
    {
        Menu();
        // Spawns 0 and 1 already hold both seats, so the join is refused and the client is back on
        // the master server with no room.
        Room("Arena", 2, 0, 1);
        Play.Do("load MatchMaking", "wait 1", "click join");
        Assert.Null(PhotonNetwork.room);
        Assert.Equal(ClientState.ConnectedToMaster, PhotonNetwork.connectionStateDetailed);
    }

    [Fact]
    public void Leaving_a_room_reloads_the_lobby_or_goes_to_the_workshop()
    {
        Menu();
        // Alice's room was the only one, so once she leaves, the room list is empty. back false
        // then goes to DevMap, and back true from inside a room also drops the connection.
        Play.Do("load MatchMaking", "wait 1", "click create 0", "click leave", "wait 1");
        Assert.Equal("MatchMaking", Application.loadedLevelName);
        Assert.Equal(ClientState.ConnectedToMaster, PhotonNetwork.connectionStateDetailed);
        Assert.Empty(PhotonNetwork.GetRoomList());
        Play.Do("click back false");
        Assert.Equal("DevMap", Application.loadedLevelName);
        Play.Do("load MatchMaking", "wait 1", "click create 0", "click back true", "wait 1");
        Assert.Equal("DevMap", Application.loadedLevelName);
        Assert.Equal(ConnectionState.Disconnected, PhotonNetwork.connectionState);
    }

    [Fact]
    public void A_lobby_stuck_on_the_name_server_or_a_room_nobody_starts_is_left()
    {
        Menu();
        // With the master server off, the lobby gives up between one and two seconds in and falls
        // back to DevMap. With it on, a created room that nobody starts is left between 3.5 and
        // 4.5 seconds in, and the player returns to the menu.
        Play.Do("master off", "load MatchMaking", "wait 1");
        Assert.Equal("MatchMaking", Application.loadedLevelName);
        Play.Do("wait 1");
        Assert.Equal("DevMap", Application.loadedLevelName);
        Play.Do("master on", "load MatchMaking", "wait 1", "click create 0", "wait 3.5");
        Assert.Equal("MatchMaking", Application.loadedLevelName);
        Play.Do("wait 1");
        Assert.Equal("menu", Application.loadedLevelName);
        Assert.Null(PhotonNetwork.room);
    }

    [Fact]
    public void A_projectile_that_meets_a_collider_leaves_a_boom_and_the_day_is_stamped()
    {
        Menu();
        Play.Do("load Desert");
        // Loading Desert is expected to have a projectile meet a collider straight away: its shell
        // is gone, a boom clone remains, and time records today's day of the month.
        Assert.True(Shown("boom(Clone)"));
        Assert.False(Shown("shell"));
        Assert.Equal(DateTime.Now.Day, Find<time>().st);
    }
}
