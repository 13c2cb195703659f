using UnityEngine;

/// <summary>
/// On every part: its catalogue index and its colour index.
/// </summary>
public class curr : MonoBehaviour {
    public int cur;
    public int cvet;
}
