/*
 * Drives a big tank: it drives in from the right, stops past a line six units left of the
 * screen's right edge, turns its launcher to the player and fires every fire_rate seconds at
 * fire_speed. Each bullet takes health from its slider and a laser 0.5; when the slider is empty
 * it explodes, charges the player's shield, scores 5, drops its coins and moves the waves to the
 * next stage. Touching the player, the shield or the left edge removes it and moves them on too.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tank : MonoBehaviour {
	Transform target;
	public Transform launcher, point;
	public GameObject bullet, explosion;
	public Slider slider;
	public int noOfCoins;
	/// <summary>
	/// Seconds between shots, slider amount taken per bullet and bullet speed; EnemyManager
	/// raises them for later stages.
	/// </summary>
	public float fire_rate = 1.2f;
	public float health = 0.1f;
	public float fire_speed = 8f;
	bool is_invoke = true;
	Player player_obj;
	float angle;

	void Start () {
		GameObject g = GameObject.FindGameObjectWithTag ("Player");
		target = g.transform;
		player_obj = g.GetComponent<Player> ();
	}

	void OnTriggerEnter2D(Collider2D col) {
		if (col.tag == "bullet" || col.tag == "laser") {
			if (col.tag == "laser") {
				slider.value -= 0.5f;
			} else {
				slider.value -= health;
			}
			if (slider.value <= 0) {
				GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
				reset ();
				GameObject explode = Instantiate (explosion, transform.position, Quaternion.identity);
				Destroy (explode, 2);
				sheildhealth ();
				regenerate ();
				EnemyManager.is_dead = true;
				player_obj.increaseScore (5);
				gameObject.SetActive (false);
				GameObject.Find ("CoinsManager").GetComponent<CoinsManager> ().InitCoins (transform, noOfCoins);
			}
		} else if (col.tag == "destroy" || col.tag == "Player" || col.tag == "shield") {
			GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
			reset ();
			regenerate ();
			if (col.tag != "destroy") {
				GameObject explode = Instantiate (explosion, transform.position, Quaternion.identity);
				Destroy (explode, 2);
			}
			gameObject.SetActive (false);
		}
	}

	void Update () {
		if (transform.position.x < CameraPositions.max_VtoW.x - 6) {
			lookat (launcher, target);
			GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
			if (is_invoke) {
				fire ();
				Invoke ("cancelisinvoke", fire_rate);
				is_invoke = false;
			}
		}
	}

	void fire() {
		GameObject tmp_bullet = Instantiate (bullet, point.position, bullet.transform.rotation * launcher.rotation);
		tmp_bullet.GetComponent<Rigidbody2D> ().velocity = launcher.right * -fire_speed;
		Destroy (tmp_bullet, 5);
	}

	void lookat(Transform from, Transform looktarget) {
		Vector3 v = from.position - looktarget.position;
		angle = Mathf.Atan2 (v.y, v.x) * Mathf.Rad2Deg;
		from.rotation = Quaternion.AngleAxis (angle, Vector3.forward);
	}

	void cancelisinvoke() {
		is_invoke = true;
	}

	void sheildhealth() {
		if (player_obj.image.fillAmount < 1 && !player_obj.sheild.activeSelf) {
			player_obj.image.fillAmount += 0.1f;
			if (player_obj.image.fillAmount >= 1) {
				player_obj.sheild_Anim.GetComponent<Animator> ().SetInteger ("state", 1);
				player_obj.image.GetComponent<Button> ().enabled = true;
			}
		}
	}

	/// <summary>
	/// Drops the pending shot timer and hides the refilled slider, so a pooled tank comes back whole.
	/// </summary>
	void reset() {
		CancelInvoke ();
		is_invoke = true;
		slider.value = 1;
		slider.gameObject.SetActive (false);
	}

	void regenerate() {
		EnemyManager.total++;
		if (EnemyManager.total < 12) {
			transform.root.GetComponent<EnemyManager> ().Generate ();
		}
	}
}
