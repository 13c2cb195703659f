/*
 * On start, if Photon is connected it disconnects, polls each frame until the state reads
 * Disconnected, turns offline mode off and loads scene index 2; otherwise it just activates gg and
 * gg1.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using PlayFab;
using PlayFab.ClientModels;

public class mult : Photon.MonoBehaviour
{
    public GameObject gg;
    public GameObject gg1;

	// Use this for initialization
	void Start ()
    {
        if (PhotonNetwork.connected)
        {
            StartCoroutine(DoSwitchLevel());
        }
        else
        {
            gg.SetActive(true);
            gg1.SetActive(true);
        }
    }
    IEnumerator DoSwitchLevel()
    {
        PhotonNetwork.Disconnect();

        while (PhotonNetwork.connectionState != ConnectionState.Disconnected)
        {
            yield return null;
        }
        Debug.Log(PhotonNetwork.connectionState);
        PhotonNetwork.offlineMode = false;
        Application.LoadLevel(2);
    }
}
