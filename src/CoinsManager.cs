/*
 * Spawns coin drops at a given transform. On a timer, it also spawns bullet-upgrade pickups off
 * the right screen edge while the player has fewer than five upgrades.
 */
using UnityEngine;

public class CoinsManager : MonoBehaviour {
    public GameObject coins, BulletPickups;
    void Awake()
    {
        // The first pickup check runs 40 seconds after Awake, then every 50 seconds.
        InvokeRepeating("generatepickUp", 40, 50);
    }
    public void InitCoins(Transform pos, int n)
    {
        for (int i = 0; i < n; i++)
        {
            GameObject g = Instantiate(coins, pos.position, pos.rotation);
            g.GetComponent<Rigidbody2D>().velocity = new Vector2 (10f, 5f);
        }
    }
    void generatepickUp()
    {
        // Needs an object tagged "Player" with a Player component at each check.
        if (GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().BulletUpgradenumber < 5)
        {
            // Viewport x 1.2 lies beyond the right edge, so the pickup enters from off-screen at a
            // random height between 15% and 75% of the view.
            Vector3 start_position = CameraPositions.ViewtoWorld(1.2f, Random.Range(0.15f, 0.75f), 10);
            Instantiate(BulletPickups, start_position, Quaternion.identity);
        }
    }
}
