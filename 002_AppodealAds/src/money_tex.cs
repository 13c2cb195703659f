using UnityEngine;
using UnityEngine.UI;

public class money_tex : MonoBehaviour
{
    public Text tt;

	// Update is called once per frame
	void Update ()
    {
        tt.text = "Money: " + PlayerPrefs.GetInt("money");
    }
}
