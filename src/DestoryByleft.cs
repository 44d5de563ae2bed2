/*
 * Destroys any object whose collider enters this trigger zone.
 */
using UnityEngine;

public class DestoryByleft : MonoBehaviour {
    void OnTriggerEnter2D(Collider2D col)
    {
        Destroy(col.gameObject);
    }
}
