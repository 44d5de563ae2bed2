/*
 * A pickup drifting left at speed; touching a Player-tagged collider raises its bullet upgrade
 * level, capped at 5, then destroys the pickup.
 */
using UnityEngine;

public class UpgradeBullet : MonoBehaviour {

	public float speed;
	// Update is called once per frame
	void Update () {
			GetComponent<Rigidbody2D> ().velocity = Vector2.left * speed;
	}
	void OnTriggerEnter2D(Collider2D other){
		if (other.tag == "Player") {
			Debug.Log ("Number"+other.GetComponent<Player>().BulletUpgradenumber);
			if (other.GetComponent<Player> ().BulletUpgradenumber < 5) {
				other.GetComponent<Player> ().BulletUpgradenumber++;
			}
				Destroy (this.gameObject);
		}
	}
}
