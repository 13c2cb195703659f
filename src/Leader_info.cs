using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// One leaderboard row. The same component also shows the player's own score.
/// </summary>
public class Leader_info : MonoBehaviour
{
    public Text name;
    public Text value;
	// Use this for initialization
	void Start ()
    {
	}
}
