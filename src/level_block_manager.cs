/*
 * Builds the block upgrade screen and buys upgrades through PlayFab. On enable it finds the shared
 * panels and block_manager, lvl_up copies each type's level, and bl_add rebuilds ten slots per
 * type. cloud reads the TP balance and stored level for one type, then prokach asks a server
 * script for the next level and, on ok, writes the new level to both lists and rebuilds. The
 * loading panel stays up from cloud until a callback hides it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using PlayFab;
using PlayFab.ClientModels;
using PlayFab.Json;

public class level_block_manager : MonoBehaviour
{
    /// <summary>
    /// Replaced in OnEnable by the drugoe object's panel; shown while PlayFab calls run.
    /// </summary>
    public GameObject loading;
    /// <summary>
    /// Replaced in OnEnable; shown when the server script does not answer ok.
    /// </summary>
    public GameObject no_tp;
	public ScrollRect sc;
	public GameObject[] context;
	public GameObject item;
    public GameObject no_obj_ui;
    public GameObject strel;
    block_manager bm;
    int t_lvl;
    koll_block kb;

    [Serializable]
    public class howData
    {
        /// <summary>
        /// Type_block is the PlayFab user data key, the server script argument, and picks the 40 or
        /// 10 TP price multiplier.
        /// </summary>
        [Header("Основное")]
        public string Type_block;
        public int Max_level;
        public Transform list;

        /// <summary>
        /// Block numbers indexing kb.tex, kb.curbl, kb.chislo and bm.blocks; only the first ten
        /// fill slots.
        /// </summary>
        [Header("UI")]
        [Header("blocks")]
        public int[] num_block;
        /// <summary>
        /// Current level; slot tek_lvl + 1 is offered for purchase. The default holds only until
        /// lvl_up copies block_manager's value.
        /// </summary>
        public int tek_lvl = 2;
    }
    /// <summary>
    /// Entry i must match bm.blocks_lvl[i]; lvl_up, cloud and prokach use the same index in both
    /// lists.
    /// </summary>
    public List<howData> Type_block = new List<howData>();

    /// <summary>
    /// Shows panel a, hides all others and points the scroll rect at panel a; a must index context.
    /// </summary>
    public void block_context(int a)
    {
        for (int i = 0; i < context.Length; i++)
        {
            context[i].gameObject.SetActive(false);
        }
        context[a].SetActive(true);
        sc.content = context[a].GetComponent<RectTransform>();
    }

    // Use this for initialization
    void Start()
    {

    }
    void OnEnable()
    {
        // Both panels come from the first drugoe found, so the scene must contain one.
        loading = GameObject.FindObjectOfType<drugoe>().load;
        no_tp = GameObject.FindObjectOfType<drugoe>().tp;
        bm = GameObject.FindObjectOfType<block_manager>();
        lvl_up();
    }
    /// <summary>
    /// Copies each bm.blocks_lvl level into the matching Type_block entry, so Type_block needs at
    /// least as many entries, then rebuilds.
    /// </summary>
    public void lvl_up()
    {
        Debug.Log("oki");
        for (int i = 0; i < bm.blocks_lvl.Count; i++)
        {
            Type_block[i].tek_lvl = bm.blocks_lvl[i].lvl;
        }
        bl_add();
    }
    void bl_add()
    {
        for (int i = 0; i < Type_block.Count; i++)
        {
            if (Type_block[i].list.gameObject.GetComponentsInChildren<item_ui>().Length != 0)
            {
                item_ui[] item_s = Type_block[i].list.gameObject.GetComponentsInChildren<item_ui>();
                foreach (item_ui items in item_s)
                {
                    Destroy(items.gameObject);
                }
            }
        }

        kb = GameObject.Find("mag_block").GetComponent<koll_block>();
        for (int i = 0; i < Type_block.Count; i++)
        {
            // Every type gets ten slots: real items within num_block, placeholders for the rest.
            for (int o = 0; o < 10; o++)
            {
                GameObject go;
                if (Type_block[i].num_block.Length > o)
                {
                    go = GameObject.Instantiate<GameObject>(item);
                    go.transform.parent = Type_block[i].list;
                    go.transform.localScale = new Vector3(1, 1, 1);
                    item_ui items = go.GetComponent<item_ui>();

                    // Next-level slot: tek_lvl 2 makes slot 3 buyable at 3 × 10 = 30 TP, or 3 × 40
                    // = 120 TP for WheelR, Wheel, Guns and Hover.
                    if (o == Type_block[i].tek_lvl + 1)
                    {
                        items.block_but.SetActive(true);
                        if (Type_block[i].Type_block == "WheelR" | Type_block[i].Type_block == "Wheel" | Type_block[i].Type_block == "Guns" | Type_block[i].Type_block == "Hover")
                        {
                            items.cena_gem.text = string.Empty + ((Type_block[i].tek_lvl + 1) * 40) + " TP";
                        }
                        else
                        {
                            items.cena_gem.text = string.Empty + ((Type_block[i].tek_lvl + 1) * 10) + " TP";
                        }
                        items.lvl = this;
                        items.type_num = i;
                    }

                    if (o < Type_block[i].tek_lvl + 1)
                    {
                        items.block.SetActive(false);
                        items.novip.SetActive(true);
                    }

                    items.raw.texture = kb.tex[Type_block[i].num_block[o]];
                    items.num_block = Type_block[i].num_block[o];
                    items.text.text = string.Empty + kb.curbl[Type_block[i].num_block[o]] + "/" + kb.chislo[Type_block[i].num_block[o]];
                    items.name_block.text = string.Empty + bm.blocks[Type_block[i].num_block[o]].block_name;                    
                }
                else
                {
                    go = GameObject.Instantiate<GameObject>(no_obj_ui);
                    go.transform.parent = Type_block[i].list;
                    go.transform.localScale = new Vector3(1, 1, 1);
                }
            }
        }
    }

    /// <summary>
    /// Runs prok_block asking for level lvl + 1. On ok, Balance is saved to ObscuredPrefs key tp
    /// and messageValue becomes the level in Type_block and bm before rebuilding; otherwise no_tp
    /// is shown. Every outcome hides loading.
    /// </summary>
    void prokach(int balans, int lvl, string B_type, string valut, int type_n)
    {
        ExecuteCloudScriptRequest request = new ExecuteCloudScriptRequest()
        {
            FunctionName = "prok_block",
            FunctionParameter = new { valut = valut, Type_block = B_type, balance = balans.ToString(), lvl = 1 + lvl },
            GeneratePlayStreamEvent = true // Required for player_executed_cloudscript trigger
        };
        PlayFabClientAPI.ExecuteCloudScript(request, result => { // On success
            JsonObject jsonResult = (JsonObject)result.FunctionResult;
            object messageValue;
            object messageValue1;
            object balance;
            jsonResult.TryGetValue("messageValue", out messageValue);
            jsonResult.TryGetValue("messageValue1", out messageValue1);
            jsonResult.TryGetValue("Balance", out balance);
            Debug.Log(messageValue);
            Debug.Log(messageValue1);
            Debug.Log(balance);
            if (messageValue1.ToString() == "ok")
            {
                ObscuredPrefs.SetInt("tp", int.Parse(balance.ToString()));
                Type_block[type_n].tek_lvl = int.Parse(messageValue.ToString());
                bm.blocks_lvl[type_n].lvl = int.Parse(messageValue.ToString());
                lvl_up();
            }
            else
            {
                no_tp.SetActive(true);
            }
            loading.SetActive(false);
        }, error => { // Error handling
            Debug.Log(error.ErrorMessage);
            loading.SetActive(false);
        }
       );
    }
    /// <summary>
    /// Buys one level of Type_block[type_num]: shows loading, fetches TP balance and user data,
    /// syncs the stored level, then hands off to prokach.
    /// </summary>
    public void cloud(int type_num)
    {
        loading.SetActive(true);

        GetPlayerCombinedInfoRequest request = new GetPlayerCombinedInfoRequest()
        {
            PlayFabId = ObscuredPrefs.GetString("PlayFabId"),
            InfoRequestParameters = new GetPlayerCombinedInfoRequestParams
            {
                GetUserVirtualCurrency = true,
                GetUserData = true,
            }
        };
        PlayFabClientAPI.GetPlayerCombinedInfo(request, (result) =>
        {
            int balans;
            result.InfoResultPayload.UserVirtualCurrency.TryGetValue("TP", out balans);
            UserDataRecord tek_block;
            result.InfoResultPayload.UserData.TryGetValue(Type_block[type_num].Type_block, out tek_block);
            int level;
            // With no stored record the level counts as 0, so prokach asks for level 1.
            if (tek_block != null)
            {
                Type_block[type_num].tek_lvl = int.Parse(tek_block.Value);
                bm.blocks_lvl[type_num].lvl = int.Parse(tek_block.Value);
                level = int.Parse(tek_block.Value);
                lvl_up();
            }
            else
            {
                Type_block[type_num].tek_lvl = 0;
                bm.blocks_lvl[type_num].lvl = 0;
                level = 0;
            }
            // Runs only after the read succeeds; on error loading is hidden and nothing is bought.
            prokach(balans, level, Type_block[type_num].Type_block, "TP", type_num);
        }, error => { // Error handling
            Debug.Log(error.ErrorMessage);
            loading.SetActive(false);
        }
        );
    }
}
