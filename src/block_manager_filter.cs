using UnityEngine;

public class block_manager_filter : MonoBehaviour {
    block_manager bm;
    public block_manager bmdrug;
	// Use this for initialization
	void Start () {
        bm = GetComponent<block_manager>();
        // Entries 18 to 20 are taken from bmdrug in rotated order. Both lists need at least 21
        // entries.
        bm.blocks[20] = bmdrug.blocks[18];
        bm.blocks[18] = bmdrug.blocks[19];
        bm.blocks[19] = bmdrug.blocks[20];
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
