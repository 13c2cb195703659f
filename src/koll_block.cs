/*
 * Runs a block shop panel and its live stats. Start sizes the per-block arrays from
 * block_manager's list and copies each block's price. update_infa recounts the blocks placed in
 * the scene and refreshes money, owned counts, and the CPU and hp totals. buy opens the panel for
 * one block index. The selected index cur and quantity coll are shared by buy, plus, min and
 * buy_blocks, so buy must run first to set cur and reset coll to 1. Owned counts and money live in
 * ObscuredPrefs under "block_c" plus the index and "money".
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using PlayFab;
using PlayFab.ClientModels;
using CodeStage.AntiCheat.ObscuredTypes;

public class koll_block : MonoBehaviour {

    /// <summary>
    /// Quantity to purchase; buy resets it to 1 and min never lowers it below 1.
    /// </summary>
    public int coll = 1;
    public int[] chislo;
    /// <summary>
    /// Count of blocks currently placed in the scene, per block index; rebuilt from zero on every
    /// update_infa.
    /// </summary>
    public int[] curbl;
    /// <summary>
    /// Local copy of each block's price, taken once in Start, so later price changes in
    /// block_manager are not seen here.
    /// </summary>
    int[] prise;
    public Texture2D[] tex;
    public int cur;
    public GameObject menu;
    public Text pr_bl;
    public Text colll;
    public Text healt;
    public Text damage;
    public Text cpu;
    public Text name;
    public Text money2;
    public Text tp;
    public ReklamaVC app;
    public GameObject money_no;
    public GameObject bl_obichniy;
    public GameObject bl_raznocvet;
    public GameObject but1;
    public GameObject but2;
    block_manager bm;
    public Slider sl;
    public Text slider_text;
    public Text hp_text;
    public craft cr;
    public Animator anim;   
    public GameObject damage_ui;
    /// <summary>
    /// Totals over all placed blocks, recomputed by update_infa.
    /// </summary>
    int hp;
    int ccu;
    /// <summary>
    /// True once the CPU total passes 999, but only changed while the animator's object is active.
    /// </summary>
    public bool cpu_no;
    public Text mon_magaz;
    public Text name_pl;
    public Text blockss;
    public GameObject load;
    void Start()
    {

        name_pl.text = "<color=#add8e6ff> " + ObscuredPrefs.GetString("PlayerNam") + "</color>";

        // Needs a scene object named "block_manager"; if Find returns null, GetComponent throws.
        bm = GameObject.Find("block_manager").GetComponent<block_manager>();
        // All three arrays match bm.blocks in length, so any valid cur indexes them all.
        prise = new int[bm.blocks.Count];
        curbl = new int[bm.blocks.Count];
        chislo = new int[bm.blocks.Count];
        for (int i = 0; i < bm.blocks.Count; i++)
        {
            prise[i] = bm.blocks[i].prise;
        }
       
        // Ads are set up only when an object named "rek" exists; otherwise app keeps its inspector
        // value, and update_infa skips the ad buttons if that is null.
        if (GameObject.Find("rek") != null)
        {
            app = FindObjectOfType<ReklamaVC>();
            app.inster();

            
            
         }
    }
    public void vidos()
    {
        app.video();
        money_no.SetActive(false);
    }
    public void update_infa()
    {
        // The two ad buttons are shown only when app exists and app.zag() returns true.
        if (app!=null)
        {
            if (app.zag())
            {
                but1.SetActive(true);
                but2.SetActive(true);
            }

            else
            {
                but1.SetActive(false);
                but2.SetActive(false);
            }
        }
        if (bm.blocks[cur].opt == block_manager.OPTIONS.Block_cvet)
        {
            bl_obichniy.SetActive(false);
            bl_raznocvet.SetActive(true);
        }
        else
        {
            
                bl_obichniy.SetActive(true);
                bl_raznocvet.SetActive(false);
            
        }
       
        money2.text = string.Empty + ObscuredPrefs.GetInt("money");
        tp.text = string.Empty + ObscuredPrefs.GetInt("tp");
        for (int i = 0; i < chislo.Length; i++)
        {
            chislo[i] = (ObscuredPrefs.GetInt("block_c" + i));
        }

        for (int i = 0; i < curbl.Length; i++)
        {
            curbl[i] = 0;
        }

        // Each object tagged "Block" must carry a curr component whose cur is a valid block index.
        GameObject[] bl = GameObject.FindGameObjectsWithTag("Block");
        for (int i = 0; i < bl.Length; i++)
        {
            int a = bl[i].GetComponent<curr>().cur;
            curbl[a]++;
        }
        hp = 0;
        ccu = 0;
        // Example: three placed blocks of index 0 with ccu 100 and two of index 1 with ccu 50 give
        // ccu = 300 + 100 = 400, shown as "400/1000 CPU".
        for (int i = 0; i < bm.blocks.Count; i++)
        {
            ccu += curbl[i] * bm.blocks[i].ccu;
            hp += curbl[i] * bm.blocks[i].hp;
        }
        
        sl.value = ccu;
        slider_text.text = string.Empty + ccu + "/1000 CPU";
        hp_text.text = string.Empty + hp + " hp";
        pr_bl.text = string.Empty + (prise[cur]*coll) + "$";
        colll.text = string.Empty + coll;
        // 1000 or more sets the "cpu" animator flag; 999 does not.
        if (ccu > 999)
        {
            if (anim.gameObject.active == true)
            {
                anim.SetBool("cpu", true);
                cpu_no = true;
            }
      
        }
        else
        {
            if (anim.gameObject.active == true)
            {
                cpu_no = false;
                anim.SetBool("cpu", false);
            }
          
        }
        mon_magaz.text = string.Empty + ObscuredPrefs.GetInt("money") + "$";
    }
    /// <summary>
    /// update_infa runs while cur still holds the previous selection, so the price text is written
    /// again below once cur is set.
    /// </summary>
    public void buy(int num)
    {
        update_infa();
        coll = 1;
        cur = num;

        menu.SetActive(true);
        // The damage row is shown only for Gun_plazma blocks.
        if (bm.blocks[cur].opt == block_manager.OPTIONS.Gun_plazma)
        {
            damage_ui.SetActive(true);
        }
        else
        {
            damage_ui.SetActive(false);
        }
        pr_bl.text = string.Empty + (prise[cur] * coll) + "$";
        damage.text = string.Empty + bm.blocks[cur].hp;
        healt.text = string.Empty + bm.blocks[cur].hp;
        cpu.text = string.Empty + bm.blocks[cur].ccu;
        name.text = string.Empty + bm.blocks[cur].block_name;
        blockss.text = string.Empty + ObscuredPrefs.GetInt("block_c"+cur) + " PCs";
    }
    /// <summary>
    /// No upper limit; the price text changes only on the next update_infa.
    /// </summary>
    public void plus()
    {
        coll++;
    }
    /// <summary>
    /// Asks PlayFab to start a purchase of 5 of item "block_" plus cur from catalog "1", then
    /// confirms the returned order inside the success callback. Neither callback touches prefs or
    /// the UI.
    /// </summary>
    public void buy_blocks_count()
    {
        var request = new StartPurchaseRequest()
        {
            CatalogVersion = "1",
            Items = new List<ItemPurchaseRequest>()
            {
                new ItemPurchaseRequest { ItemId = "block_"+cur, Quantity = 5},
            }
        };


        PlayFabClientAPI.StartPurchase(request, startResult =>
        {
            Debug.Log(startResult.PaymentOptions[0].ProviderName);

            var confirmRequest = new ConfirmPurchaseRequest
            {
                OrderId = startResult.OrderId

            };
            PlayFabClientAPI.ConfirmPurchase(confirmRequest, confirmResult =>
            {
                Debug.Log("dfd");


            }, errorConfirm =>
            {
                Debug.Log(errorConfirm.ErrorMessage);
            });
        }, errorStart =>
        {
            Debug.Log(errorStart.ErrorMessage);
        });





    }

    public void buy_blocks()
    {
        // The server is charged one unit's price in currency "VC", while the local deduction below
        // uses prise times coll.
        var request = new PurchaseItemRequest()
        {
            ItemId = "block_" + cur,
            VirtualCurrency = "VC",
            CatalogVersion = "1",
            Price = bm.blocks[cur].prise
        };
        
        // Example: money 500, price 120, coll 4 gives 500 - 480 = 20, so the request is sent; with
        // coll 5 the result is -100 and money_no is shown instead.
        if (ObscuredPrefs.GetInt("money") - prise[cur] * coll >= 0)
        {
            // The loading overlay stays up until either callback hides it.
            load.SetActive(true);
            PlayFabClientAPI.PurchaseItem(request,
             result =>
              {
                 print("okk " + result);
                        // The owned count and money are changed locally only after the server
                        // reports success.
                        ObscuredPrefs.SetInt("block_c" + cur, ObscuredPrefs.GetInt("block_c" + cur) + coll);
                        ObscuredPrefs.SetInt("money", ObscuredPrefs.GetInt("money") - prise[cur] * coll);
                        ObscuredPrefs.Save();
                        blockss.text = string.Empty + ObscuredPrefs.GetInt("block_c" + cur) + " PCs";
                      load.SetActive(false);
                      // Random.Range with ints excludes the maximum, so r is 1 to 29 and r > 25
                      // holds for 4 of the 29 values.
                      int r = Random.Range(1, 30);
                      if (r > 25)
                      {
                          app.inster();
                          Debug.Log("rek");
                      }

                     update_infa();
              },
                  error =>
                  {
                      Debug.LogError(error.ErrorMessage);
                      // A server error reuses the not-enough-money panel.
                      money_no.SetActive(true);
                      load.SetActive(false);
                  });

        
         }
         else
         {
         money_no.SetActive(true);
         }
         
        
    }
    public void min()
    {
        if (coll != 1)
            coll--;
    }
}
