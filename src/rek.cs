/*
 * Finds the ReklamaVC component when an object named rek exists, optionally calls inster on start,
 * and each frame sets but active from zag().
 */
using UnityEngine;

public class rek : MonoBehaviour 
{
    ReklamaVC app;
    public bool inst;
    public GameObject but;

	// Use this for initialization
	void Start () 
    {
        if (GameObject.Find("rek") != null)
        {
            app = FindObjectOfType<ReklamaVC>();
        }
        if (inst && app != null)
        {
            app.inster();
        }
    }

    void Update()
    {
        if(but != null && app != null)
        but.SetActive(app.zag());
    }

    public void video()
    {
        app.video();
    }
}
