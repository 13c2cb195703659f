using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One entry of the upgrade list. level_block_manager fills it in and hands itself in as lvl,
/// since the prefab's button cannot point at the scene's manager.
/// </summary>
public class item_ui : MonoBehaviour {
    public GameObject block_but;
    public Text cena_gem;
    public level_block_manager lvl;
    public int type_num;
    public GameObject block;
    public GameObject novip;
    public RawImage raw;
    public int num_block;
    public Text text;
    public Text name_block;

    /// <summary>
    /// The upgrade button.
    /// </summary>
    public void cloud()
    {
        lvl.cloud(type_num);
    }
}
