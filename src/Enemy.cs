/*
 * Drives one enemy that enters moving left and, once its x passes a stop line set in Start from
 * the camera's right edge, is halted by Update and fires on a timer while Invoke chains movesmall
 * and stopsmall to shuffle it sideways. Trigger hits lower a slider for big enemies or count hits
 * for the others. On death the enemy clears its timers and flags, shows an explosion, charges the
 * player's shield fill, adds score, deactivates itself and asks CoinsManager for coins. Big
 * enemies and choppers also bump the shared EnemyManager.total and request another spawn. When AI
 * is set, Update first lerps the enemy toward (1.2, 0, 0) and then moves it along an oscillating
 * path.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemy : MonoBehaviour {
	public GameObject explosion, bullet;
	public Transform fire_position;
	GameObject player;
	int hits;
	public int noOfCoins;
	public bool is_big;
	public bool is_chopper;
	public bool stop_enemy;
	public bool AI;
	/// <summary>
	/// Step of movesmall's sequence: 0 moves left, 1 moves right, 2 moves left, 3 (big only) moves
	/// right and wraps to 0, and 4 ends it.
	/// </summary>
	int move_again;
	float elapsed;
	/// <summary>
	/// Firing gate: cleared when a bullet fires and set again by cancelisinvoke after fire_power
	/// seconds, so fire_power is the time between shots.
	/// </summary>
	bool is_invoke;
	public float fire_power;
	public float speed;
	public float fire_speed;
	public float health;
	float xposition;
	float stop_position;
    float Diff;
	/// <summary>
	/// Once cleared it is never set true again, so the descent branch in Update can only run before
	/// the orbit starts.
	/// </summary>
	bool check = true;
	bool isAIStarted;

	public Slider slider;
	Player player_obj;

	void enable() {
		AI = true;
	}

	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
		is_invoke = true;
		// With a camera edge at x = 9, the stop line is 6 for choppers and 8 for the others.
		xposition = CameraPositions.max_VtoW.x;
		player_obj = player.GetComponent<Player> ();
		stop_enemy = true;
		if (is_chopper) {
			stop_position = xposition - 3;
			if (is_big) {
				fire_power = 0.5f;
				speed = 4;
				// For big enemies health is the slider amount each bullet removes, so 0.08 from a
				// full slider of 1 takes 13 bullets.
				health = 0.08f;
				fire_speed = 12;
			} else {
				fire_power = 1;
				fire_speed = 12;
			}
		} else {
			stop_position = xposition - 1;
			fire_speed = 8;
			if (is_big) {
				fire_power = 0.5f;
				speed = 1.6f;
				health = 0.1f;
			} else {
				fire_power = 2.2f;
			}
		}
		// Entry speed, kept until Update zeroes it past the stop line.
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (-4f, 0f);
	}

	void OnTriggerEnter2D(Collider2D col) {
		print ("mmm " + col.gameObject.name);
		if (col.tag == "bullet" || col.tag == "laser") {
			if (is_big) {
				if (col.tag == "laser") {
					// A laser removes 0.5, so two lasers finish a full slider.
					slider.value -= 0.5f;
				} else {
					slider.value -= health;
				}
				if (slider.value <= 0) {
					GetComponent<Rigidbody2D> ().velocity = new Vector2 (0f, 0f);
					reset ();
					GameObject explode = Instantiate (explosion, transform.position, Quaternion.identity);
					Destroy (explode, 2f);
					sheildhealth ();
					hits++;
					regenerate ();
					EnemyManager.is_dead = true;
					player_obj.increaseScore (5);
					gameObject.SetActive (false);
					GameObject.Find ("CoinsManager").GetComponent<CoinsManager> ().InitCoins (transform, noOfCoins);
				}
			} else {
				hits++;
				if (is_chopper) {
					// hits persists until reset, so a chopper survives its first hit and dies on
					// its second.
					if (hits > 1) {
						GetComponent<Rigidbody2D> ().velocity = new Vector2 (0f, 0f);
						GameObject explode = Instantiate (explosion, transform.position, Quaternion.identity);
						Destroy (explode, 2f);
						sheildhealth ();
						regenerate ();
						player_obj.increaseScore (2);
						gameObject.SetActive (false);
						reset ();
						GameObject.Find ("CoinsManager").GetComponent<CoinsManager> ().InitCoins (transform, noOfCoins);
					}
				} else {
					GetComponent<Rigidbody2D> ().velocity = new Vector2 (0f, 0f);
					GameObject.Find ("CoinsManager").GetComponent<CoinsManager> ().InitCoins (transform, noOfCoins);
					reset ();
					GameObject explode = Instantiate (explosion, transform.position, Quaternion.identity);
					Destroy (explode, 2f);
					sheildhealth ();
					player_obj.increaseScore (2);
					gameObject.SetActive (false);
				}
			}
		} else if (col.tag == "destroy" || col.tag == "Player" || col.tag == "shield") {
			// Hitting the destroy boundary, the player or the shield removes the enemy with no
			// score or coins, and no explosion for the boundary.
			GetComponent<Rigidbody2D> ().velocity = new Vector2 (0f, 0f);
			reset ();
			if (is_big || is_chopper) {
				regenerate ();
			}
			if (col.tag != "destroy") {
				GameObject explode = Instantiate (explosion, transform.position, Quaternion.identity);
				Destroy (explode, 2f);
			}
			gameObject.SetActive (false);
		}
	}

	void reset() {
		hits = 0;
		// Drops pending movesmall, stopsmall and cancelisinvoke calls so they do not carry into
		// the next activation.
		CancelInvoke ();
		is_invoke = true;
		stop_enemy = true;
		move_again = 0;
		if (is_big || is_chopper) {
			slider.value = 1;
			slider.gameObject.SetActive (false);
		}
	}

	void regenerate() {
		EnemyManager.total++;
		// The shared count rises on every call, so no spawn is requested once it reaches 12.
		if (EnemyManager.total < 12) {
			transform.root.GetComponent<EnemyManager> ().Generate ();
		}
	}

	void sheildhealth() {
		// Adds 0.1 only while the fill is below full and the shield is inactive, so about ten
		// kills fill it from empty and then unlock the shield button and animator state.
		if (player_obj.image.fillAmount < 1 && !player_obj.sheild.activeSelf) {
			player_obj.image.fillAmount += 0.1f;
			if (player_obj.image.fillAmount >= 1) {
				player_obj.sheild_Anim.GetComponent<Animator> ().SetInteger ("state", 1);
				player_obj.image.GetComponent<Button> ().enabled = true;
			}
		}
	}

	void fire() { // shooting position
		GameObject tmp_bullet = Instantiate (bullet, fire_position.position, bullet.transform.rotation);
		tmp_bullet.GetComponent<Rigidbody2D> ().velocity = new Vector2 (-fire_speed, 0f);
		// Bullets travel left and are removed after 5 seconds.
		Destroy (tmp_bullet,5f);
	}

	void cancelisinvoke() {
		is_invoke = true;
	}

	void movesmall() {
		// Each step sets a velocity and schedules stopsmall after 1 second, and the next Update
		// past the stop line zeroes velocity and schedules the following step 3 seconds later.
		// Small enemies end at step 4 still moving left, so the cycle stops there.
		if (move_again == 0) {
			move_again = 1;
			Invoke ("stopsmall", 1f);
			GetComponent<Rigidbody2D> ().velocity = new Vector2 (-5f, 0f);
		} else if (move_again == 1) {
			move_again = 2;
			Invoke ("stopsmall", 1f);
			GetComponent<Rigidbody2D> ().velocity = new Vector2 (3f, 0f);
		} else if (move_again == 2) {
			if (is_big) {
				move_again = 3;
				Invoke ("stopsmall", 1f);
				GetComponent<Rigidbody2D> ().velocity = new Vector2 (-4f, 0f);
			} else {
				move_again = 4;
				GetComponent<Rigidbody2D> ().velocity = new Vector2 (-4f, 0f);
			}
		} else if (move_again == 3 && is_big) {
			move_again = 0;
			Invoke ("stopsmall", 1f);
			GetComponent<Rigidbody2D>().velocity = new Vector2 (4f, 0f);
		}
	}
	void stopsmall() {
		stop_enemy = true;
	}

	void Update () {
        if (AI && !isAIStarted)
        {
            // Covers deltaTime × 0.5 of the remaining distance each frame, and the orbit begins
            // within 1 unit of the target.
            transform.position = Vector3.Lerp(transform.position, new Vector3(1.2f, 0, 0), Time.deltaTime * 0.5f);
            
            Diff = Vector3.Distance(transform.position, new Vector3(1.2f, 0, 0));
            if (Diff <= 1)
            {
                isAIStarted = true;
            }
		}
		if (AI && isAIStarted) {
			if (transform.position.y >= 10 && check) {
				transform.position -= Vector3.forward *5 * Time.deltaTime;
			} else {
				check = false;
				elapsed += Time.deltaTime;
								/* Calculate the new horizontal ans vertical positions */
				Vector2 center = new Vector2 (0f, 0f);
								// x swings ±2 around the origin with a 4 second period, and y
								// swings ±3 with an 8 second period.
								Vector2 offset = new Vector2 (Mathf.Cos (elapsed * 0.5f * Mathf.PI) * 2f - speed * Time.deltaTime, Mathf.Sin (elapsed * 0.5f * Mathf.PI / 2f) * 3f);
								transform.position = center + offset;
			}
		}


		if (transform.position.x < stop_position) {
			if (is_big) {
				// Big enemies also slide toward the player's y at speed units per second while
				// stopped and firing.
				transform.position = Vector3.MoveTowards (transform.position, new Vector3 (transform.position.x, player.transform.position.y, transform.position.z), Time.deltaTime * speed);
				if (stop_enemy) {
					Invoke ("movesmall", 3);
					GetComponent<Rigidbody2D> ().velocity = new Vector2 (0f, 0f);
					stop_enemy = false;
				}
				if (is_invoke) {
					fire ();
					Invoke ("cancelisinvoke", fire_power);
					is_invoke = false;
				}
			} else {
				if (stop_enemy) {
					Invoke ("movesmall", 3);
					GetComponent<Rigidbody2D> ().velocity = new Vector2 (0f, 0f);
					stop_enemy = false;
				}
				if (is_invoke) {
					fire ();
					Invoke ("cancelisinvoke", fire_power);
					is_invoke = false;
				}
			}
		}
	}
}
