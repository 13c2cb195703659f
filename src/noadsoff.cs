/*
 * Destroys its own object on Awake when the ReklamaVC found in the scene has off_ads set.
 */
using UnityEngine;

public class noadsoff : MonoBehaviour
{
    void Awake()
    {
        if (FindObjectOfType<ReklamaVC>().off_ads)
        {
            Destroy(gameObject);
        }
    }
}
