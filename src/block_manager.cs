/*
 * Holds the block catalogue as a singleton that survives scene loads: blocks describes each
 * block's price, type, prefabs, hp and ccu, and blocks_lvl keeps a level per block type. Awake
 * publishes the instance and resets every level to 0, except Glass and Flag, which start at 10.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class block_manager : MonoBehaviour {
    public enum OPTIONS
    {
       Block,Block_cvet,Wheel,Wheel_upr,Gun_plazma,Dekor,Hover
    }
    public static block_manager instance;
    public List<block_lvl> blocks_lvl = new List<block_lvl>();
    [System.Serializable]
    public class howData
    {
        [Header("Основное")]
        public string block_name;
        public int prise;
        public bool vip;
        [Header("Тип блока")]
        public OPTIONS opt;
        [Header("Префаб игра/постройка")]
        public GameObject block_game;
        public GameObject block_dev;
        public int new_block;
        public int hp = 2;
        public int ccu = 10;
    }
    [System.Serializable]
    public class block_lvl
    {
        [Header("Основное")]
        public string block_type;
        public int lvl;
    }
    public List<howData> blocks = new List<howData>();
    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this);
        for (int i = 0; i < blocks_lvl.Count;i++)
        {
            blocks_lvl[i].lvl = 0;
            // The non-short-circuit | evaluates both comparisons, giving the same result as ||.
            if(blocks_lvl[i].block_type == "Glass" | blocks_lvl[i].block_type == "Flag")
            {
                blocks_lvl[i].lvl = 10;
            }
        }
    }
}
