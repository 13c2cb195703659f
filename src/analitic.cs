using UnityEngine;

/// <summary>
/// rek and exit can be wired as UI event targets. They perform no action.
/// </summary>
public class analitic : MonoBehaviour
{
 
    // Start is called before the first frame update
    void Start()
    {
    }
    public void rek()
    {
    }
    public void exit()
    {
    }
}
