/*
 * Runs a block-by-block vehicle editor. Each frame it casts a ray from the screen centre, shows a
 * preview of the selected block on the face or ground point it hits, and places or removes a block
 * when pluss() has set the plus or minus flag. Start builds one hidden preview per block_manager
 * entry under insttt1, then rebuilds the saved vehicle through LoadBlocks, so
 * block_manager.instance and the koll_block on mag_block must already exist. Placed blocks are
 * parented to cars and keep their block index and colour in curr. SaveBlocks writes these out,
 * uploads them through PlayFab and caches them in ObscuredPrefs before loading another scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using PlayFab;
using PlayFab.ClientModels;
using Random = UnityEngine.Random;
public class craft : MonoBehaviour {
    /// <summary>
    /// Unity's built-in Ignore Raycast layer. Wheel, gun, decor and hover previews go on it, so the
    /// default-mask raycast in Update passes through them while their colliders stay active.
    /// </summary>
    private const int ignore_raycast_layer = 2;
	public Material[] cveta; //Разноцветные блоки
	public GameObject cars;
	/// <summary>
	/// Index into bm.blocks and cub; Update indexes both with it every frame, so it must stay below
	/// bm.blocks.Count. LoadBlocks leaves it at the last loaded block's index.
	/// </summary>
	public int CurrentBlock = 0; //Текущий блок для строительства
	public GUISkin skin;
	/// <summary>
	/// Degrees about the placement axis, cycled by left() and right() through 0, 90, 180 and 270.
	/// </summary>
	public float rot; //переменная вращения
	public bool gut;
	public GameObject insttt; // Объект чтоб ставить
	public GameObject insttt1; 
	public Texture2D but;
	public GameObject panel;
	public GameObject mob;
    public RawImage block_cur;
    GameObject rot_cube;
    /// <summary>
    /// plus and minus are requests set by pluss. Update acts on them only on a frame whose raycast
    /// hits a valid target, and clears both after acting.
    /// </summary>
    public bool plus; //строительство
    public bool minus; //\_строительство
    /// <summary>
    /// True in build mode, false in remove mode; set each frame from mode_toggles and read by
    /// pluss.
    /// </summary>
    public bool plus_minus;
    public Sprite pluse;
    public Sprite minuse;
    public Image but_plus_min;
    public Text rot_bl;
    public Text name_block;
    koll_block kl;
    int cvet_block; //Цвет текущего блока
    public Toggle[] tg;
    Toggle[] mode_toggles;

    GameObject[] cub;//Превью строительства
    GameObject[] cub1;
    GameObject bl_obichniy;
    GameObject bl_raznocvet;
    block_manager bm;
    int rott = 270;

    /// <summary>
    /// Copied each frame from the preview's ExampleClass.trig for wheel, gun, decor and hover
    /// blocks; it keeps its last value while another kind is selected.
    /// </summary>
    public bool trig_block;
    public bool sem;
    void Start()
    {
        bm = block_manager.instance;
        mode_toggles = GameObject.Find("Block_stats").GetComponentsInChildren<Toggle>();
        rot_cube = GameObject.Find("rot_cube");
        cub = new GameObject[bm.blocks.Count];
        for (int i = 0; i < cub.Length; i++)
        {
            cub[i] = bm.blocks[i].block_dev;
            // This sets cur on each block_dev object itself; the cub entries are replaced by the
            // instances created in the next loop.
            cub[i].GetComponent<curr>().cur = CurrentBlock;
        
       }
        for (int i =0; i< bm.blocks.Count; i++)
        {
            GameObject preview = Instantiate(bm.blocks[i].block_dev, insttt1.transform.position, insttt1.transform.rotation);
            // Plain blocks lose their preview collider entirely. The five special kinds keep
            // theirs, because Update reads their ExampleClass.trig, but they move to the Ignore
            // Raycast layer.
            if (bm.blocks[i].opt != block_manager.OPTIONS.Wheel_upr & 
                bm.blocks[i].opt != block_manager.OPTIONS.Wheel &
                bm.blocks[i].opt != block_manager.OPTIONS.Gun_plazma 
                & bm.blocks[i].opt != block_manager.OPTIONS.Dekor &
                bm.blocks[i].opt != block_manager.OPTIONS.Hover)
                preview.GetComponent<BoxCollider>().enabled = false;
            else
                preview.layer = ignore_raycast_layer;
            preview.transform.parent = insttt1.transform;
            // The tag "none" keeps previews out of the raycast's tag filter and out of SaveBlocks,
            // which collects only "Block".
            preview.tag = "none";
            cub[i] = preview;
            cub[i].SetActive(false);
        }
            bl_obichniy = GameObject.Find("Цвета обычный");
        bl_raznocvet = GameObject.Find("Цвета разноцветный");
        kl = GameObject.Find("mag_block").GetComponent<koll_block>();
        // LoadBlocks uses bm, kl and cars, so it must run after these lookups.
        LoadBlocks();
    }
	public void cu_bb(int num)
	{
        CurrentBlock = num;
        gut = false;
	}
    public void blll() {

    }
    public void pluss()
    {
        if (plus_minus)
        {
            // Placement is requested only while the placed count curbl is below the owned count
            // chislo and cpu_no is false; otherwise the press calls kl.buy for the selected block.
            if (kl.curbl[CurrentBlock] < kl.chislo[CurrentBlock] & !kl.cpu_no)
            {
                plus = true;

            }
            else {

                kl.buy(CurrentBlock);

            }
        }
        else
        {
            minus = true;
        }
    }
    void Update()
    {
        // mode_toggles[0] wins if both toggles are on, because it is checked second.
        if (mode_toggles[1].isOn)
        {
            but_plus_min.sprite = pluse;
            plus_minus = false;
        }
        if (mode_toggles[0].isOn)
        {
            but_plus_min.sprite = minuse;
            plus_minus = true;
        }
        for (int i = 0; i < cub.Length; i++) //Выключить все блоки, кроме нужного
            cub[i].SetActive(false);

        // Only the selected preview stays visible.
        cub[CurrentBlock].SetActive(true);
        if (bm.blocks[CurrentBlock].opt == block_manager.OPTIONS.Block_cvet)
        {
            // The last switched-on toggle wins: with toggles 1 and 3 on, cvet_block ends at 3. The
            // result indexes cveta, so tg must not be longer than cveta.
            for (int i = 0; i < tg.Length; i++)
            {
                if (tg[i].isOn)
                {
                    cvet_block = i;
                }
            }
            cub[CurrentBlock].GetComponent<Renderer>().material = cveta[cvet_block];
        }
        if (bm.blocks[CurrentBlock].opt == block_manager.OPTIONS.Gun_plazma |
            bm.blocks[CurrentBlock].opt == block_manager.OPTIONS.Dekor |
            bm.blocks[CurrentBlock].opt == block_manager.OPTIONS.Hover |
            bm.blocks[CurrentBlock].opt == block_manager.OPTIONS.Wheel |
            bm.blocks[CurrentBlock].opt == block_manager.OPTIONS.Wheel_upr)
        {
            trig_block = cub[CurrentBlock].GetComponent<ExampleClass>().trig;
        }
        rot_bl.text = string.Empty + rot;
        if (bm.blocks[CurrentBlock].opt == block_manager.OPTIONS.Block_cvet)
        {
            bl_obichniy.SetActive(false);
            bl_raznocvet.SetActive(true);
        }
        else
        {
            bl_obichniy.SetActive(true);
            bl_raznocvet.SetActive(false);
        }
        Ray camerray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2, 0));
        RaycastHit hit;
        //проверка вдоль видимости на предмет блока
        if (Physics.Raycast(camerray, out hit, 5f) && (hit.collider.CompareTag("Block") | hit.collider.CompareTag("Wheel") | hit.collider.CompareTag("naz")))
        {
            Vector3 normvector = new Vector3(0, 0, 0);
            Vector3 mobvector = new Vector3(0, 0, 0);
            if (!hit.collider.CompareTag("naz"))
            {
                normvector = hit.collider.transform.position;
                // Blocks are half a unit wide, so half the face normal from the hit block's centre
                // gives the neighbouring cell, e.g. centre (1,0,0) hit on +X gives (1.5,0,0).
                normvector += hit.normal / 2;
                // This equals 2 × (centre − normvector), which is −hit.normal: the unit direction
                // from the new cell back to the hit block. A hit on the +X face gives (−1,0,0).
                mobvector = hit.collider.transform.position * 2 - normvector * 2;
            }
            else {
                normvector = hit.point;
                normvector.y = 0;
                // Snaps to the half-unit grid, for example x = 1.3 → Round(2.6) = 3 → 1.5.
                normvector.x = Mathf.Round(normvector.x * 2) / 2;
                normvector.z = Mathf.Round(normvector.z * 2) / 2;
                mobvector = new Vector3(0, -1, 0);
            }
            mob.SetActive(true);
            int hit_block;
            if (plus_minus)
            {
                insttt.SetActive(true);
                rot_cube.SetActive(false);
            }
            else
            {
                insttt.SetActive(false);
                rot_cube.SetActive(true);
                rot_cube.transform.position = hit.collider.transform.position;
            }
            if (!hit.collider.CompareTag("naz"))
            {
                // curr.cur on the hit block is its bm.blocks index. A naz hit uses index 0, so
                // bm.blocks[0]'s kind decides the next check.
                hit_block = hit.collider.gameObject.GetComponent<curr>().cur;
            }
            else {
                rot_cube.SetActive(false);
                hit_block = 0;
            }
            // In build mode, when the hit block is a wheel, gun, decor or hover, both the preview
            // and mob are hidden.
            if ((bm.blocks[hit_block].opt == block_manager.OPTIONS.Hover |
                bm.blocks[hit_block].opt == block_manager.OPTIONS.Gun_plazma |
                bm.blocks[hit_block].opt == block_manager.OPTIONS.Wheel |
                bm.blocks[hit_block].opt == block_manager.OPTIONS.Wheel_upr |
                bm.blocks[hit_block].opt == block_manager.OPTIONS.Dekor) & plus_minus)
            {
                insttt.SetActive(false);
                mob.SetActive(false);
            }
            // Guns, decor and wheels whose preview reports trig false hide mob.
            if ((bm.blocks[CurrentBlock].opt == block_manager.OPTIONS.Gun_plazma |
                bm.blocks[CurrentBlock].opt == block_manager.OPTIONS.Dekor |
                bm.blocks[CurrentBlock].opt == block_manager.OPTIONS.Wheel |
                bm.blocks[CurrentBlock].opt == block_manager.OPTIONS.Wheel_upr) & !trig_block & plus_minus)
            {
                mob.SetActive(false);
            }
            bool posadka = false;
            // Wheels override this and show mob again when the preview sat below y 0.5. insttt's
            // position here is still the previous frame's, because it is moved further down.
            if ((bm.blocks[CurrentBlock].opt == block_manager.OPTIONS.Wheel |
                bm.blocks[CurrentBlock].opt == block_manager.OPTIONS.Wheel_upr) & !trig_block & plus_minus &
                insttt.transform.position.y < 0.5f)
            {
                mob.SetActive(true);
                posadka = true;
            }
            int zg;
            // A positive z or y in mobvector (a hit on the −Z or bottom face) adds a 180-degree
            // turn.
            if (mobvector.z > 0.1f)
                zg = 180;
            else
                zg = 0;
            int xg;
            if (mobvector.y > 0.1f)
                xg = 180;
            else
                xg = 0;
            if (bm.blocks[CurrentBlock].opt == block_manager.OPTIONS.Hover)
            {
                rot = 0;
            }
            // The X angle reduces to 90 × mobvector.y. For a ground hit (0,−1,0) with rot 90, this
            // gives Euler(−90, −90, 0). For a +X face hit (−1,0,0), it gives Euler(0, 90, −rot).
            insttt1.transform.rotation = Quaternion.Euler((mobvector.y * 180)+(-90*mobvector.y), rot * mobvector.y + mobvector.x * -90 + zg,rot *mobvector.z+rot* mobvector.x+xg);
            insttt.transform.position = normvector;
            // Hovers are allowed only on side faces: trig must be true and mobvector.y must be
            // near zero.
            if (((bm.blocks[CurrentBlock].opt == block_manager.OPTIONS.Hover) & (!trig_block | mobvector.y > 0.1f | mobvector.y < -0.1f ))& plus_minus)
            {
                mob.SetActive(false);
            }
            if (bm.blocks[CurrentBlock].opt == block_manager.OPTIONS.Wheel |
                bm.blocks[CurrentBlock].opt == block_manager.OPTIONS.Wheel_upr)
            {
                // Wheels always get identity rotation, whatever the face or rot.
                insttt1.transform.rotation = Quaternion.Euler(0, 0, 0);
            }
            if (plus)
            {
                GameObject part = Instantiate(bm.blocks[CurrentBlock].block_dev, normvector, insttt1.transform.rotation);
                if (bm.blocks[CurrentBlock].opt == block_manager.OPTIONS.Block_cvet)
                {
                    part.GetComponent<Renderer>().material = cveta[cvet_block];
                    part.GetComponent<curr>().cvet = cvet_block;
                }
                if (bm.blocks[CurrentBlock].opt == block_manager.OPTIONS.Gun_plazma |
                        bm.blocks[CurrentBlock].opt == block_manager.OPTIONS.Dekor |
                        bm.blocks[CurrentBlock].opt == block_manager.OPTIONS.Hover |
                        bm.blocks[CurrentBlock].opt == block_manager.OPTIONS.Wheel |
                        bm.blocks[CurrentBlock].opt == block_manager.OPTIONS.Wheel_upr)
                {
                    Debug.Log("dsfd");
                    part.GetComponent<ExampleClass>().eneb();
                }
                part.transform.parent = cars.transform;
                // A wheel placed while the preview was low lifts the whole vehicle by half a unit.
                if(posadka)
                    cars.transform.position += new Vector3(0, 0.5f, 0)
                        ;
                // The hit test above and SaveBlocks both read this index back.
                part.GetComponent<curr>().cur = CurrentBlock;
                kl.update_infa();
                plus = false;
                minus = false;
            }
            else if (minus)
            {
                // naz hits are never destroyed; both flags are cleared either way.
                if (!hit.collider.CompareTag("naz"))
                {
                    Destroy(hit.collider.gameObject);
                    kl.update_infa();
                }
                plus = false;
                minus = false;

            }
        }
        else {
            insttt.SetActive(false);
            mob.SetActive(false);
            rot_cube.SetActive(false);
        }
        if (Input.GetAxis("Mouse ScrollWheel") < 0) // back
        {
            left();
        }
        if (Input.GetAxis("Mouse ScrollWheel") > 0) // forward
        {
            right();
        }
    }
    /// <summary>
    /// Steps down by 90 and wraps: 0 becomes 270, and any value below 90 also becomes 270.
    /// </summary>
    public void left() {

        if ((rot - 90) < 0)
        {
            rot = 270;
        }
        else {
            rot -= 90;
        }

    }
    /// <summary>
    /// Steps up by 90 and wraps: 270 becomes 0, as does any value above 180.
    /// </summary>
    public void right()
    {
        if ((rot + 90) > 270)
        {
            rot = 0;
        }
        else {
            rot += 90;
        }
    }
    void OnApplicationQuit()
    {
    }

    /// <summary>
    /// Each ';'-separated entry is "x#y#z#index#rx#ry#rz#colour", as SaveBlocks writes it; field 7
    /// is read only for coloured blocks. A malformed entry throws from Parse or array indexing.
    /// </summary>
    void LoadBlocks()
    {
        string loadStr = ObscuredPrefs.GetString("blocks");
        string[] blocks = loadStr.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
        foreach (string block in blocks)
        {
            string[] props = block.Split(new char[] { '#' }, System.StringSplitOptions.RemoveEmptyEntries);
            Vector3 pos = new Vector3(float.Parse(props[0]), float.Parse(props[1]), float.Parse(props[2]));
            CurrentBlock = int.Parse(props[3]);
            // This local shadows the rot field; the field itself is reset after the loop.
            Vector3 rot = new Vector3(float.Parse(props[4]), float.Parse(props[5]), float.Parse(props[6]));
            GameObject part = Instantiate(bm.blocks[CurrentBlock].block_dev, pos, Quaternion.Euler(rot));
            if (bm.blocks[CurrentBlock].opt == block_manager.OPTIONS.Block_cvet)
            {
                part.GetComponent<Renderer>().material = cveta[int.Parse(props[7])];
                part.GetComponent<curr>().cvet = int.Parse(props[7]);
            }
            part.GetComponent<curr>().cur = int.Parse(props[3]);
            if (bm.blocks[CurrentBlock].opt == block_manager.OPTIONS.Gun_plazma |
                bm.blocks[CurrentBlock].opt == block_manager.OPTIONS.Dekor |
                bm.blocks[CurrentBlock].opt == block_manager.OPTIONS.Hover |
                bm.blocks[CurrentBlock].opt == block_manager.OPTIONS.Wheel_upr |
                bm.blocks[CurrentBlock].opt == block_manager.OPTIONS.Wheel)
            {
                part.GetComponent<ExampleClass>().eneb();
            }
            part.transform.parent = cars.transform;
        }
        rot = 0;
        Debug.Log(string.Format("Загружено {0} блоков!", blocks.Length));
        kl.update_infa();
    }

    public void SaveBlocks(string a)
    {
        // Only objects tagged Block are written, so previews tagged "none" are left out.
        GameObject[] blocks = GameObject.FindGameObjectsWithTag("Block");

        string saveStr = string.Empty;

        foreach (GameObject block in blocks)
        {
            var pos = block.transform.position;
            var rot = block.transform.rotation.eulerAngles;
            // Values are rounded to two decimals. The formatting and float.Parse in LoadBlocks
            // both use the current culture.
            saveStr += string.Format("{0}#{1}#{2}#{3}#{4}#{5}#{6}#{7};", (float)System.Math.Round(pos.x, 2), (float)System.Math.Round(pos.y, 2), (float)System.Math.Round(pos.z, 2), block.GetComponent<curr>().cur, (float)System.Math.Round(rot.x, 2), (float)System.Math.Round(rot.y, 2), (float)System.Math.Round(rot.z, 2), block.GetComponent<curr>().cvet);
        }
        drugoe panels = GameObject.Find("Drugoe").GetComponent<drugoe>();
        panels.load.SetActive(true);
        // The upload happens only when the string changed. On success it caches the string locally
        // and loads scene a. On error it hides the loading panel, shows the message and stays in
        // the editor.
        if (ObscuredPrefs.GetString("blocks") != saveStr)
        {
            var request = new UpdateUserDataRequest
            {
                Data = new Dictionary<string, string>()
    {
      {"car", saveStr}
    }
            };
            PlayFabClientAPI.UpdateUserData(request,
              result =>
              {
                  ObscuredPrefs.SetString("blocks", saveStr);
                  ObscuredPrefs.Save();
                  Application.LoadLevel(a);
              },
             error =>
             {
                 panels.load.SetActive(false);
                 panels.erroe.SetActive(true);
                 panels.erMes.text = error.ErrorMessage;
                 Debug.Log(error.ErrorMessage);
             }
             );
        }
        else
        {
            Application.LoadLevel(a);
        }
        // This runs as soon as the request is sent, before either callback.
        Debug.Log(string.Format("Сохранено {0} блоков", blocks.Length));
    }
}
