/*
 * Destroys a bullet on its first trigger contact with any collider. Both branches destroy it, and
 * bulletPower is not read here.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

    public bool is_enemybullet;
    public float bulletPower;
    // Use this for initialization
    void Start () {
	
	}
    void OnTriggerEnter2D(Collider2D col)
    {
        if(is_enemybullet)
        {


            Destroy(this.gameObject);
        }
        else
        {
            
            Destroy(this.gameObject);

        }
        
    }
}
