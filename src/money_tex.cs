using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class money_tex : MonoBehaviour
{
    public Text tt;

	// Update is called once per frame
	void Update ()
    {
        // Read every frame, so the label follows any change to the stored money value.
        tt.text = "Money: " + ObscuredPrefs.GetInt("money");
    }
}
