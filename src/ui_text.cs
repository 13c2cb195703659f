/*
 * Places a networked name label into the matchmaking slot its owner claimed. Start reads the
 * owner's spawn property, set by MatchMaking.set_spawn, then parents the label under that
 * players_ui slot, shows the owner's nickname and colours it by team.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_text : MonoBehaviour {
    public int num;
    PhotonView view;
	// Use this for initialization
	void Start () {
        view = GetComponent<PhotonView>();
        object spawn = view.owner.customProperties["spawn"];
        // A missing or non-int spawn leaves the label where it was instantiated.
        if (!(spawn is int))
            return;
        num = (int)spawn;
        if (Application.loadedLevelName == "MatchMaking")
            {
            MatchMaking mm = GameObject.Find("MatchMaking").GetComponent<MatchMaking>();
            if (num < 0 || num >= mm.players_ui.Length)
                return;
            gameObject.transform.position = mm.players_ui[num].gameObject.transform.position;
            gameObject.transform.parent = mm.players_ui[num].gameObject.transform;
            gameObject.GetComponent<Text>().text = view.owner.NickName;
            if (view.isMine)
            {
                // Slots 0, 2 and 4 are blue and the rest red, e.g. slot 3 gives red; only the
                // owning client sets its own team.
                if (num == 0 | num == 2 | num == 4)
                {
                    TeamExtensions.SetTeam(PhotonNetwork.player, PunTeams.Team.blue);
                }
                else
                {
                    TeamExtensions.SetTeam(PhotonNetwork.player, PunTeams.Team.red);
                }
            }
            if (num == 0 | num == 2 | num == 4)
            {
                gameObject.GetComponent<Text>().color = Color.blue;
            }
            else
            {
                gameObject.GetComponent<Text>().color = Color.red;
            }

            }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
