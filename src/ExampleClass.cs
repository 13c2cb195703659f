using UnityEngine;

/// <summary>
/// On wheels, guns, decor and hover. trig stays true while the part's trigger collider overlaps no
/// other collider, so a part is not placed inside another.
/// </summary>
public class ExampleClass : MonoBehaviour {
    public bool trig = true;

    void OnTriggerEnter(Collider other)
    {
        trig = false;
    }
    void OnTriggerStay(Collider other)
    {
        trig = false;
    }
    void OnTriggerExit(Collider other)
    {
        trig = true;
    }
    /// <summary>
    /// Turns a placed part from a probe into a solid part.
    /// </summary>
    public void eneb()
    {
        GetComponent<BoxCollider>().isTrigger = false;
    }
}
