/*
 * Holds one room's UI texts; join() passes the RoomName text to MatchMaking.room_connect to enter
 * that room.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using PlayFab.ClientModels;
using PlayFab;
using PlayFab.Json;

public class Room_set : MonoBehaviour
{
    public Text player_onl;
	public Text RoomName;
	public Text Map;
	public Text Rezhim;
	public MatchMaking mm;

    public void join()
    {
        mm.room_connect(RoomName.text);
    }
}
