/*
 * Drives the player's ship: the move buttons set its velocity, the gun buttons turn its gun, and
 * the fire buttons launch bullets, bombs and the laser from the gun's fire position. Coins it
 * touches go to GameGUI, and enemy bullets and enemies lower the health bar while the shield is
 * off, ending the game at 0. The shield image fills as enemies die and raises the shield once full.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour {
	/// <summary>
	/// Read by the movement scripts to switch to gun swipes; nothing in the game lands the ship yet.
	/// </summary>
	public static bool is_ground;
	public int BulletUpgradenumber;
	public GameGUI gui;
	public Image image;
	public GameObject sheild, sheild_Anim;
	public GameObject bullet, bomb, laser;
	public Transform gun, fire_position;
	public float speed = 5f;
	public float bullet_speed = 12f;
	public float bomb_speed = 6f;
	public float gun_angle = 20f;
	Rigidbody2D rigid;

	void Start () {
		rigid = GetComponent<Rigidbody2D> ();
	}

	void LateUpdate () {
		// Whatever moved the ship this frame, it stays on the screen.
		Vector3 at = transform.position;
		transform.position = new Vector3 (Mathf.Clamp (at.x, CameraPositions.min_VtoW.x, CameraPositions.max_VtoW.x), Mathf.Clamp (at.y, CameraPositions.min_VtoW.y, CameraPositions.max_VtoW.y), at.z);
	}

	public void increaseScore(int score) {
		gui.setScore (score);
	}

	void OnTriggerEnter2D(Collider2D col) {
		if (col.tag == "coins") {
			gui.setCoin (1);
			Destroy (col.gameObject);
		} else if (col.tag == "ebullet" || col.tag == "enemy") {
			if (!sheild.activeSelf && !gui.is_gameOver) {
				gui.healthbar.value -= 0.1f;
				if (gui.healthbar.value <= 0) {
					gui.is_gameOver = true;
					gui.gameOver ();
				}
			}
		} else if (col.tag == "health") {
			gui.healthbar.value = 1;
			// HealthKitHandler reuses the kit, so it is hidden and not destroyed.
			col.gameObject.SetActive (false);
		}
	}

	public void moveup_Pressed() {
		rigid.velocity = Vector2.up * speed;
	}

	public void movedown_Pressed() {
		rigid.velocity = Vector2.down * speed;
	}

	public void moveright_Pressed() {
		rigid.velocity = Vector2.right * speed;
	}

	public void moveleft_Pressed() {
		rigid.velocity = Vector2.left * speed;
	}

	public void movenormal() {
		rigid.velocity = Vector2.zero;
	}

	public void gunUp_pressed() {
		gun.localRotation = Quaternion.Euler (0, 0, gun_angle);
	}

	public void gunDown_pressed() {
		gun.localRotation = Quaternion.Euler (0, 0, -gun_angle);
	}

	public void gunnormal() {
		gun.localRotation = Quaternion.identity;
	}

	public void bulletFire() {
		// Each upgrade adds a bullet; they fly side by side along the gun, 0.4 apart, so that
		// they do not touch one another.
		for (int i = 0; i <= BulletUpgradenumber; i++) {
			Vector3 at = fire_position.position + gun.up * ((i - BulletUpgradenumber * 0.5f) * 0.4f);
			GameObject tmp_bullet = Instantiate (bullet, at, gun.rotation);
			tmp_bullet.GetComponent<Rigidbody2D> ().velocity = gun.right * bullet_speed;
			// Gone once it has crossed the screen's right edge.
			Destroy (tmp_bullet, (CameraPositions.max_VtoW.x - at.x) / tmp_bullet.GetComponent<Rigidbody2D> ().velocity.x);
		}
	}

	public void bombFire() {
		GameObject tmp_bomb = Instantiate (bomb, fire_position.position, Quaternion.identity);
		tmp_bomb.GetComponent<Rigidbody2D> ().velocity = Vector2.right * bomb_speed;
	}

	public void laserfire() {
		Instantiate (laser, fire_position.position, Quaternion.identity);
	}

	public void activatesheild() {
		if (image.fillAmount >= 1) {
			sheild.SetActive (true);
			sheild_Anim.GetComponent<Animator> ().SetInteger ("state", 0);
			image.GetComponent<Button> ().enabled = false;
		}
	}
}
