/*
 * Runs startup as a chain of PlayFab calls, where each step starts the next only from its success
 * callback, and status shows the current step. Start logs in by Android device ID, prise copies
 * catalog prices into block_manager, and GetDataFromPlayfab saves the PlayFab id and branches on
 * whether the account is new. Returning players pass through GetPlayerItems, getuserdata and
 * get_reklama, which loads scene 1. New players, or players with no stored user data, get the name
 * panel. name then calls vibor, which saves the car choice and rejoins the chain at
 * GetPlayerItems. A failed request shows its message for two seconds through wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using PlayFab;
using PlayFab.ClientModels;
using CodeStage.AntiCheat.ObscuredTypes;

public class perv : MonoBehaviour {
    public int[] new_bl;
    /// <summary>
    /// Car strings; vibor stores dev[a] as the "car" user data.
    /// </summary>
    public string[] dev;
    public GameObject[] gg;
    public InputField inp;
    public Text nam;
    public GameObject g;
    public ReklamaVC app;
    public GameObject viborre;
    public bool test;

    public Text error;
    public Text status;
    void Start()
    {

        status.text = "Loading...";

        // CreateAccount lets an unknown device get a new account, and result.NewlyCreated then
        // picks the new-player path.
        var request = new LoginWithAndroidDeviceIDRequest()
        {
            AndroidDevice = SystemInfo.deviceModel,
            AndroidDeviceId = SystemInfo.deviceUniqueIdentifier,
            OS = SystemInfo.operatingSystem,
            CreateAccount = true,
            TitleId = PlayFabSettings.TitleId,
        };
        PlayFabClientAPI.LoginWithAndroidDeviceID(request, result => 
        {
            prise(result);
        }, error => { Debug.Log(error.Error + " : " + error.ErrorMessage); StartCoroutine(wait(error.ErrorMessage)); });


    }
    void prise(LoginResult login)
    {
        status.text = "Item get...";
        block_manager bm = block_manager.instance;
        PlayFabClientAPI.GetCatalogItems(new GetCatalogItemsRequest() { CatalogVersion = "1" }, result =>
        {
            foreach (CatalogItem i in result.Catalog)
            {

                // Ids are split on '_', so "block_3" gives ["block", "3"], and its VC price goes
                // to bm.blocks[3]. Items with any other prefix are ignored.
                string[] id_parts = i.ItemId.Split(new char[] { '_' }, System.StringSplitOptions.RemoveEmptyEntries);
                if (id_parts[0] == "block")
                {
                    // Indexes past the list are skipped; with 10 blocks, "block_12" changes
                    // nothing.
                    if (bm.blocks.Count > int.Parse(id_parts[1]))
                        bm.blocks[int.Parse(id_parts[1])].prise = (int)i.VirtualCurrencyPrices["VC"];
                }

            }
            GetDataFromPlayfab(login);
        }, error => { Debug.Log(error.ErrorMessage); StartCoroutine(wait(error.ErrorMessage)); });
    }
    private void open_name_panel()
    {
        status.text = string.Empty;
        g.SetActive(true);
        app = ReklamaVC.instance;
       
    }
    private void getuserdata()
    {
        block_manager bm = block_manager.instance;
        status.text = "Car get...";
        // Keys set to null asks for every user data key of the PlayFab id saved at login.
        PlayFabClientAPI.GetUserData(new GetUserDataRequest()
        {
            PlayFabId = ObscuredPrefs.GetString("PlayFabId"),
            Keys = null
        }, result =>
        {
            // With no stored data the player is treated as new: the local car string is cleared
            // and the name panel opens.
            if (result.Data == null || result.Data.Count == 0)
            {
                Debug.Log("No user data available");
                ObscuredPrefs.SetString("blocks", string.Empty);
                open_name_panel();
            }
            else
            {
                foreach (var item in result.Data)
                {
                    // A key equal to a block_type sets that entry's lvl from the value parsed as
                    // an int.
                    for (int j = 0; j < bm.blocks_lvl.Count; j++)
                    {
                        if (item.Key == bm.blocks_lvl[j].block_type)
                        {
                            bm.blocks_lvl[j].lvl = int.Parse(item.Value.Value);
                        }
                    }
                    // The "car" value becomes the local "blocks" string.
                    if (item.Key == "car" )
                    {
                        if (item.Value.Value != null)
                            ObscuredPrefs.SetString("blocks", item.Value.Value);
                    }
                }

               

                ObscuredPrefs.Save();
                get_reklama();

            }
        }, (error) =>
         {
             Debug.Log("Got error retrieving user data:");
             Debug.Log(error.ErrorMessage);
             StartCoroutine(wait(error.ErrorMessage));
         });
    }
    private void get_reklama()
    {
        status.text = "Loading...";
        PlayFabClientAPI.GetUserReadOnlyData(new GetUserDataRequest()
        {
            PlayFabId = ObscuredPrefs.GetString("PlayFabId"),
            Keys = new List<string> { "ads_off" }
        }, result =>
        {
            // Scene 1 loads whether or not "ads_off" exists; only an error stops the chain here.
            if (result.Data == null || result.Data.Count == 0)
            {
                Application.LoadLevel(1);
            }
            else
            {
                // Only "ads_off" was requested, so non-empty data contains that key, and a
                // non-null value turns ads off on ReklamaVC.instance.
                if (result.Data["ads_off"].Value != null)
                {
                    ReklamaVC.instance.off_ads = true;
                    Debug.Log("rek_off");
                }

                  Application.LoadLevel(1);

            }
        }, (error) =>
        {
            Debug.Log("Got error retrieving user data:");
            Debug.Log(error.ErrorMessage);
            StartCoroutine(wait(error.ErrorMessage));
        });
    }
    private void GetPlayerItems()
    {
        var request = new GetUserInventoryRequest();
        PlayFabClientAPI.GetUserInventory(request,
            result => {

                block_manager bm = block_manager.instance;
                for (int i = 0; i < bm.blocks.Count; i++)
                {
                    // Each count is first reset to the block's new_block default, so inventory is
                    // added on top of that rather than on top of older saved counts.
                    ObscuredPrefs.SetInt("block_c" + i, bm.blocks[i].new_block);
                }
                foreach (ItemInstance item in result.Inventory)
                {
                    string[] id_parts = item.ItemId.Split(new char[] { '_' }, System.StringSplitOptions.RemoveEmptyEntries);
                    // Example: new_block 2 for index 4 plus an inventory item "block_4" with 5
                    // remaining uses gives block_c4 = 7. Several instances of one item add up.
                    ObscuredPrefs.SetInt("block_c" + id_parts[1], ObscuredPrefs.GetInt("block_c" + id_parts[1]) + (int)item.RemainingUses);

                }
                // The server balances overwrite the local "money" and "tp" values.
                ObscuredPrefs.SetInt("money", result.VirtualCurrency["VC"]);
                ObscuredPrefs.SetInt("tp", result.VirtualCurrency["TP"]);
                getuserdata();

            },
           (error) =>
           {
               Debug.Log("Got error retrieving user data:");
               Debug.Log(error.ErrorMessage);
               StartCoroutine(wait(error.ErrorMessage));
           });
    }
    /// <summary>
    /// Returns "none" at once because the request is asynchronous; the display name reaches the
    /// "PlayerNam" pref when the callback runs.
    /// </summary>
    public string GetPlayername(string playfabIdName)
    {
        GetAccountInfoRequest request = new GetAccountInfoRequest();
        request.PlayFabId = playfabIdName;
        string name = "none";
        PlayFabClientAPI.GetAccountInfo(request, // The request parameters
                           result => {
                               name = result.AccountInfo.TitleInfo.DisplayName;
                               Debug.Log(name);
                               ObscuredPrefs.SetString("PlayerNam", name);
                               ObscuredPrefs.Save();

                           },      // The request callback
                           error => { Debug.Log(error.ErrorMessage); } // The error callback
                           );
        return name;

    }
    void GetDataFromPlayfab(LoginResult result)
    {

        // Saved first because getuserdata and get_reklama read the PlayFab id back from prefs.
        ObscuredPrefs.SetString("PlayFabId", result.PlayFabId);
        ObscuredPrefs.Save();
        if (result.NewlyCreated)
        {
            status.text = string.Empty;
            g.SetActive(true);
            app = ReklamaVC.instance;
        }
        else
        {
            // Both requests start together, and neither waits for the other.
            GetPlayername(result.PlayFabId);
            GetPlayerItems();



        }

    }
    public void video()
    {
        app.video();
    }
    public void stat(int a)
    {

    }
    /// <summary>
    /// Writes the chosen car as "car" user data. On success it sets local prefs, hides viborre and
    /// continues the chain through GetPlayerItems.
    /// </summary>
    public void vibor(int a)
    {
        var request = new UpdateUserDataRequest()
        {
            Data = new Dictionary<string, string>()
            {
                { "car", dev[a]}
            }
        };
       
        PlayFabClientAPI.UpdateUserData(request,
            result => {
                print("mycar: " + result.ToString()); ObscuredPrefs.SetString("blocks", dev[0]);
                PlayerPrefs.SetInt("opp", 1);
                GetPlayerItems();
                viborre.SetActive(false);
            },
            error => { Debug.Log(error.ErrorMessage); StartCoroutine(wait(error.ErrorMessage)); });
        // These prefs are written at once, before the server replies, whatever the outcome.
        ObscuredPrefs.Save();
        PlayerPrefs.SetFloat("set_cam", 1f);
        PlayerPrefs.SetFloat("set_cam1", 1f);
        PlayerPrefs.SetInt("grap", 1);
        PlayerPrefs.Save();
      


    }


    /// <summary>
    /// Shows an error message for two seconds, then clears it.
    /// </summary>
    IEnumerator wait(string err)
    {
        error.text = err;
        yield return new WaitForSeconds(2);
        error.text = string.Empty;
    }

    public void name()
    {
        var request = new UpdateUserTitleDisplayNameRequest
        {
            DisplayName = inp.text
        };
        // On success the name is saved and vibor(0) gives the new player the first car. On failure
        // the name panel stays open so another name can be tried.
        PlayFabClientAPI.UpdateUserTitleDisplayName(request, result =>
        {
            ObscuredPrefs.SetString("PlayerNam", inp.text);

            // Appends to the existing text rather than replacing it.
            nam.text += "<color=#add8e6ff> " + ObscuredPrefs.GetString("PlayerNam") + "</color>";
           vibor(0);
        }, (error) =>
        {

            StartCoroutine(wait(error.ErrorMessage));
            g.SetActive(true);
            Debug.Log(error.ErrorMessage);
        });
    }
}
