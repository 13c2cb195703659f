/*
 * Holds references to one block row's UI: name text, editable CPU and HP fields, count text and
 * image.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class Block_inf : MonoBehaviour
{
    public Text name;
    public InputField cpu;
    public InputField hp;
    public Text num_block;
    public RawImage img;
    void Start()
    {
        
    }
    void Update()
    {

    }
}
