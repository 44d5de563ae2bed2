/*
 * Ends an enemy's life when its trigger touches a collider tagged shield or laser, or once bullet
 * hits bring Health to zero or below. Every death runs the same steps: CoinsManager spawns
 * noOfCoins at this transform, the explosion prefab appears here, the Player found in Start gains
 * 2 score, and the object is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHealthController : MonoBehaviour
{
    public float Health;
    public float hitPower;
    public int noOfCoins;
    public GameObject explosion;
    /// <summary>
    /// Found once in Start by the Player tag, so that object must exist when this enemy starts.
    /// </summary>
    Player player_obj;
    void Start()
    {
        player_obj = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "shield")
        {
            GameObject.Find("CoinsManager").GetComponent<CoinsManager>().InitCoins(transform, noOfCoins);
            Instantiate(explosion, transform.position, Quaternion.identity);
            player_obj.increaseScore(2);
            Destroy(gameObject);
        }
        if (col.tag == "laser")
        {
            GameObject.Find("CoinsManager").GetComponent<CoinsManager>().InitCoins(transform, noOfCoins);
            Instantiate(explosion, transform.position, Quaternion.identity);
            player_obj.increaseScore(2);
            Destroy(gameObject);
        }
        if (col.tag == "bullet")
        {
            // Each bullet subtracts its bulletPower. With Health 1 and power 0.4 the values go
            // 0.6, 0.2, then -0.2, so the third hit kills.
            if (Health > 0)
            {
                Health -= col.GetComponent<Bullet>().bulletPower;
            }
            if (Health <= 0)
            {
                GameObject.Find("CoinsManager").GetComponent<CoinsManager>().InitCoins(transform, noOfCoins);
                Instantiate(explosion, transform.position, Quaternion.identity);
                player_obj.increaseScore(2);
                Destroy(gameObject);
            }
        }
    }
}
