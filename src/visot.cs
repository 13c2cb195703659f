/*
 * kk sets a direction; each frame the height rises 0.05 while below 4.5 or falls 0.05 while above
 * 0.1, then is applied to the Y position.
 */
using UnityEngine;

public class visot : MonoBehaviour
{
    public float visota;
    public int k;

    public void kk(int y)
    {
        k = y;
    }

    void Update()
    {
        if (k > 0 && visota < 4.5f)
        {
            visota += 0.05f;
        }
        if (k < 0 && visota > 0.1f)
        {
            visota -= 0.05f;
        }
        transform.position = new Vector3(transform.position.x, visota, transform.position.z);
    }

    public void lev(string a)
    {
    }
}
