/*
 * Fills a leaderboard screen from the PlayFab Kills statistic. leader_get shows the load
 * indicator, blanks the player's own row and sends two asynchronous requests: one for the local
 * Kills value and one for the top 20 entries. Old rows are destroyed and the new entries are
 * instantiated as Leader_info rows under list. The two callbacks may arrive in either order.
 */
using System.Collections.Generic;
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class leader_set : MonoBehaviour
{
    public GameObject items;
    public Transform list;
    public Leader_info Player_info;
    public GameObject load;
   
    public void leader_get()
    {
        load.SetActive(true);

        Player_info.name.text = string.Empty;
        Player_info.value.text = string.Empty;

        GetPlayerStatisticsRequest request = new GetPlayerStatisticsRequest
        {
            StatisticNames = new List<string> { "Kills" },
        };

        PlayFabClientAPI.GetPlayerStatistics(request, result =>
        {
            foreach (var eachStat in result.Statistics)
            {
                Player_info.name.text = eachStat.StatisticName;
                Player_info.value.text = string.Empty + eachStat.Value;
            }
            // When no statistic came back the name text is still empty, so Kills and 0 are shown
            // instead.
            if (Player_info.name.text == string.Empty)
            {
                Player_info.name.text = "Kills";
                Player_info.value.text = "0";
            }
        }, (error) => { Debug.Log(error.ErrorMessage); });






        // Removes rows from an earlier call so reopening the board does not stack duplicate
        // entries.
        if (list.gameObject.GetComponentsInChildren<Leader_info>().Length != 0)
        {
            Leader_info[] children = list.gameObject.GetComponentsInChildren<Leader_info>();
            foreach (Leader_info child in children)
            {
                Destroy(child.gameObject);
            }
        }
        var leaderboardRequest = new GetLeaderboardRequest { StartPosition = 0, MaxResultsCount = 20, StatisticName = "Kills" };
        PlayFabClientAPI.GetLeaderboard(leaderboardRequest, result =>
        {
            load.SetActive(false);

            foreach (var eachEntry in result.Leaderboard)
            {
                Debug.Log("  " + eachEntry.DisplayName + " == " + eachEntry.StatValue);


                GameObject row = Instantiate(items);
                row.transform.parent = list;
                row.transform.localScale = new Vector3(1, 1, 1);
                Leader_info row_info = row.GetComponent<Leader_info>();

                // Colours the local player's entry green by matching the PlayFabId kept in
                // ObscuredPrefs.
                if (eachEntry.PlayFabId == ObscuredPrefs.GetString("PlayFabId"))
                    row_info.name.color = Color.green;
                row_info.name.text = eachEntry.DisplayName;
                row_info.value.text = string.Empty + eachEntry.StatValue;
            }
        }, error => {
            // On failure the load object stays visible and its Text shows the error message.
            load.GetComponent<Text>().text = error.ErrorMessage;
            Debug.Log(error.ErrorMessage); });
    }
    public void set_leader()
    {

    }
}
