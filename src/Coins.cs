/*
 * Gives a coin a leftward speed of 3 on Start and destroys it after 14 seconds.
 */
using UnityEngine;

public class Coins : MonoBehaviour {

    // Use this for initialization
    void Start () {
        GetComponent<Rigidbody2D>().velocity = Vector2.right * -3f;
        Destroy(this.gameObject, 14);
    }
}
