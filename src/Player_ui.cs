using UnityEngine;

/// <summary>
/// One spawn slot. yes marks it as taken by another player.
/// </summary>
public class Player_ui : MonoBehaviour {
    public GameObject name_text;
    PhotonView view;
    public bool yes = false;
    // Use this for initialization
    void Start () {
        view = gameObject.GetComponent<PhotonView>();
	}
	
	// Update is called once per frame
	void Update () {
        
    }
}
