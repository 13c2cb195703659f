using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shared panels on "Drugoe": loading, the error panel with its message, and not enough TP.
/// </summary>
public class drugoe : MonoBehaviour {
    public GameObject load;
    public GameObject erroe;
    public GameObject tp;
    public Text erMes;
}
