/*
 * On any trigger contact, spawns boom at this object's pose and destroys itself.
 */
using UnityEngine;

public class coll : MonoBehaviour {
    public GameObject boom;
	void OnTriggerEnter (Collider block) {
        Instantiate(boom, transform.position, transform.rotation);
        Destroy(gameObject);
    }
}
