/*
 * Gathers every child Block_inf in Start; save() packs their fields into infomas, e.g. HP 5, CPU
 * 10 gives 5#10;.
 */
using UnityEngine;

public class Block_set : MonoBehaviour {
    public Block_inf[] info;
    public string infomas;
	void Start () {
        info = GetComponentsInChildren<Block_inf>();
    }
    public void save()
    {
        infomas = string.Empty;
        for (int i = 0;i< info.Length;i++)
        {
            infomas += info[i].hp.text + "#" + info[i].cpu.text + ";";
        }
    }
}
