/*
 * Drives one enemy that enters from the right, halts near the screen edge and fires aimed bullets
 * at the object tagged Player. Big units stop 6 units inside the right view edge and fire every
 * 1.2 seconds. Small ones stop 3 units inside, wait 3 seconds until a delayed movesmall sends them
 * on, and fire each second. A bullet or laser hit spawns coins and an explosion, feeds the
 * player's shield meter and score, and makes big units ask EnemyManager for the next spawn. The
 * object is deactivated rather than destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Jeep : MonoBehaviour {

	Transform target;
	public Transform launcher,point;
	public GameObject bullet,explosion;
	public bool is_big;
	private bool is_invoke;
	public float health;
	/// <summary>
	/// This flag is static and shared by every Jeep; small units clear it while halted and set it
	/// again when they move on or reset.
	/// </summary>
	public static bool is_allow=true;

	bool stop_enemy;
	static int hits;

    public int noOfCoins;
	

	public  Slider slider;
	public Animator animator;

    Player player_obj;

	private float angle;

	void Awake()
	{
		animator = GetComponent<Animator> ();
		animator.SetFloat ("Speed", 1.0f);
	}

	// Use this for initialization
	void Start () {
		GameObject g = GameObject.FindGameObjectWithTag ("Player");
		target = g.transform;
		is_invoke = true;
		GetComponent<Rigidbody2D>().velocity=Vector2.left*4;
		stop_enemy = true;
		player_obj = target.GetComponent<Player> ();
	}


	void OnTriggerEnter2D(Collider2D col)
	{
		print ("mmm jeep " + col.gameObject.name);
		if (col.tag == "bullet" || col.tag == "laser") {
			GetComponent<Rigidbody2D> ().velocity = new Vector2 (0,0);
            GameObject.Find("CoinsManager").GetComponent<CoinsManager>().InitCoins(this.transform,noOfCoins);
            reset();
			GameObject explode = Instantiate (explosion, transform.position, Quaternion.identity);
			Destroy (explode, 2);
			sheildhealth ();
			//hits only when enemy is jeep enemy plane
			if (is_big) {
				// hits is static, so it counts big kills across all instances.
				hits += 1;
				regenerate ();
				EnemyManager.is_dead = true;
			}
			player_obj.increaseScore (2);
			this.gameObject.SetActive (false);
		
		} 

		else if ((col.tag == "destroy" || col.tag == "Player" || col.tag == "shield"))
		{
			stop_enemy = true;
			GetComponent<Rigidbody2D> ().velocity = new Vector2 (0,0);
			reset ();
			if (col.tag != "destroy") {
				GameObject explode = Instantiate (explosion, transform.position, Quaternion.identity);
				Destroy (explode, 2);
			}
			this.gameObject.SetActive (false);

		}
	}

	void movesmall()
	{
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (-4,0);
		is_allow = true;

	}
	void Update () {
		//enemy to big=>stops2sec=>fire=>moves stop=>fire=>moves
		if (is_big) {
			if (transform.position.x < CameraPositions.max_VtoW.x - 6)
			{
				lookat (launcher, target);
				GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
				if (is_invoke) {
					fire ();
					Invoke ("cancelisinvoke", 1.2f);
					is_invoke = false;
				}
			}
	
		}
		else
		{
			if (transform.position.x < CameraPositions.max_VtoW.x - 3) {
				if (transform.position.x > target.transform.position.x+8  ) {
					lookat (launcher, target);
				}
				// stop_enemy makes the halt happen once per pass: it is cleared here and set again
				// only by Start, the collision branch or reset.
				if (stop_enemy) {
					Invoke ("movesmall", 3);
					GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 0);
					stop_enemy = false;
					is_allow = false;
				}
				// is_invoke gates firing: cancelisinvoke sets it back after the delay, so there is
				// at most one shot per delay.
				if (is_invoke) {
					fire ();
					Invoke ("cancelisinvoke", 1);
					is_invoke = false;
				
				}
			}
		}
	}

	void sheildhealth()
	{
		// Each kill adds 0.1 to the shield meter while the shield is off; from empty, about ten
		// kills fill it, which arms the shield animation and enables its button.
		if (player_obj.image.fillAmount < 1 && player_obj.sheild.activeSelf == false) {
			player_obj.image.fillAmount += 0.1f;
			if (player_obj.image.fillAmount >= 1) {
				player_obj.sheild_Anim.GetComponent <Animator> ().SetInteger ("state", 1);
				player_obj.image.GetComponent <Button> ().enabled = true;
			}
		}
	}


	void fire()
	{
		GameObject tmp_bullet = Instantiate(bullet,point.transform.position,bullet.transform.rotation*launcher.transform.rotation);
		lookat (launcher.transform, target);
		tmp_bullet.GetComponent<Rigidbody2D>().velocity=launcher.transform.right*-8;
		Destroy(tmp_bullet,5);

	}

	void lookat(Transform from,Transform looktarget)
	{
		// This is the angle of the vector from target to launcher, so the launcher's right axis
		// points away from the target and fire's right*-8 sends bullets toward it. For example, a
		// launcher at (10,2) and a target at (0,2) give v=(10,0) and an angle of 0.
		Vector3 v = from.transform.position - looktarget.position;
		angle = Mathf.Atan2(v.y,v.x) * Mathf.Rad2Deg;
		from.transform.rotation = Quaternion.AngleAxis (angle, Vector3.forward);
	}

	void cancelisinvoke()
	{
		is_invoke = true;
	}


	void reset()
	{
		if (is_big) {

			slider.value = 1;
			slider.gameObject.SetActive (false);
		}

		stop_enemy = true;
		is_allow = true;
	}


	void regenerate()
	{
		EnemyManager.total += 1;
		// EnemyManager.total counts regenerations across all units; once it reaches 12, no further
		// Generate call is made.
		if (EnemyManager.total < 12) {
			transform.root.GetComponent<EnemyManager> ().Generate ();
		}
	}







}
