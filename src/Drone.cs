/*
 * Drives an enemy drone that acts only after it passes a point three units left of the right
 * screen edge. From then on it bobs up and down, advances in stop-and-go steps and fires at a
 * fixed interval. Update starts these behaviors with Invoke timers, which hand control back
 * through the stop_enemy and is_invoke flags and the move_again step counter. reset clears all of
 * these so a deactivated drone can repeat the cycle. A player shot that hits it adds score, shield
 * charge and coins.
 */
using UnityEngine;
using UnityEngine.UI;

public class Drone : MonoBehaviour {
	public GameObject explosion, bullet;
    public Transform fire_position;
    GameObject player;
    static int hits;
    public int noOfCoins;
    /// <summary>
    /// Shared by every drone; each drone's Start sets it to 0.8 seconds between shots.
    /// </summary>
    public static float fire_power;
    public bool is_big;
    public bool stop_enemy;
    /// <summary>
    /// True when the drone may fire; it is cleared on each shot and restored by cancelisinvoke
    /// after fire_power seconds.
    /// </summary>
    bool is_invoke;
    float xposition;
    float upper_point;
    float lower_point;
    public float speed;
    public float health;
    Player player_obj;
    /// <summary>
    /// Step counter: -1 before entering the play band, 0 to 2 for the three timed moves, and 3 once
    /// the final leftward drift is set.
    /// </summary>
    int move_again = -1;
    /// <summary>
    /// Vertical speed for updownmove; its sign flips each call, so the drone alternates up and down
    /// at 2 units per second.
    /// </summary>
    int updown_speed = 2;
	// Use this for initialization
	void Start () {
        player = GameObject.FindGameObjectWithTag("Player");
        is_invoke = true;
        // Reads the cached right screen edge, so CameraPositions must have assigned it before this
        // runs.
        xposition = CameraPositions.max_VtoW.x;
        player_obj = player.GetComponent<Player>();
        stop_enemy = true;
        fire_power = 0.8f;
        speed = 4.0f;
        // World y bounds at 95% and 20% of the view height; Update clamps the drone between them.
        upper_point = CameraPositions.ViewtoWorld(0, 0.95f, 10).y;
        lower_point = CameraPositions.ViewtoWorld(0, 0.2f, 10).y;
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "bullet" || col.tag == "laser")
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            // Cancels pending timers and re-arms all flags before deactivation, so a reactivated
            // drone restarts from step -1.
            reset();
            GameObject explode = Instantiate(explosion, transform.position, Quaternion.identity);
            Destroy(explode, 2);
            sheildhealth();
            player_obj.increaseScore(2);
            gameObject.SetActive(false);

            // The inactive drone's transform still supplies the spawn point for its noOfCoins
            // coins.
            GameObject.Find("CoinsManager").GetComponent<CoinsManager>().InitCoins(transform, noOfCoins);
        }
        else if (col.tag == "destroy" || col.tag == "Player" || col.tag == "shield")
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);

            reset();

            // A "destroy" contact removes the drone without an explosion. Player or shield contact
            // shows one, but neither gives score or coins.
            if (col.tag != "destroy")
            {
                
                GameObject explode = Instantiate(explosion, transform.position, Quaternion.identity);
                Destroy(explode, 2);
            }
            gameObject.SetActive(false);

        }
    }
    void reset()
    {
        CancelInvoke();
        is_invoke = true;
        stop_enemy = true;
        move_again = -1;
    }
  
    /// <summary>
    /// Adds 0.1 shield charge per kill while the shield is inactive and not full. The kill that
    /// brings it to 1 sets the ready animation state to 1 and enables the shield button.
    /// </summary>
    void sheildhealth()
    {
        if (player_obj.image.fillAmount < 1 && !player_obj.sheild.activeSelf)
        {
            player_obj.image.fillAmount += 0.1f;
            if (player_obj.image.fillAmount >= 1)
            {
                player_obj.sheild_Anim.GetComponent<Animator>().SetInteger("state", 1);
                player_obj.image.GetComponent<Button>().enabled = true;
            }

        }
    }
    void fire()
    {
        // Uses the prefab's own rotation; the shot moves left at 6 units per second and is removed
        // after 5 seconds.
        GameObject tmp_bullet = Instantiate(bullet, fire_position.position, bullet.transform.rotation);
        tmp_bullet.GetComponent<Rigidbody2D>().velocity = new Vector2(-6, 0);
        Destroy(tmp_bullet, 5);
    }
    void cancelisinvoke()
    {
        is_invoke = true;
    }
    /// <summary>
    /// Runs one timed move per call. Step 0 dashes left at 5 and step 1 backs right at 3; each
    /// schedules stopsmall after a second, so Update halts the drone and queues the next step. Step
    /// 2 sets a steady leftward 4 and ends the sequence. Its zero vertical speed lasts only until
    /// the next updownmove call.
    /// </summary>
    void movesmall()
    {
        if (move_again == 0)
        {
            move_again = 1;
            Invoke("stopsmall", 1);
            GetComponent<Rigidbody2D>().velocity = new Vector2(-5, GetComponent<Rigidbody2D>().velocity.y);
        }else if(move_again == 1)
        {
            move_again = 2;
            Invoke("stopsmall", 1);
            GetComponent<Rigidbody2D>().velocity = new Vector2(3, GetComponent<Rigidbody2D>().velocity.y);

        }else if(move_again == 2)
        {
            move_again = 3;
            GetComponent<Rigidbody2D>().velocity = new Vector2(-4, 0);
        }

    }
    void stopsmall()
    {
        stop_enemy = true;
    }
    void updownmove()
    {
        updown_speed = updown_speed * -1;
        GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, updown_speed);
    }
	// Update is called once per frame
	void Update () {
        // Nothing below runs until the drone is three units left of the cached right edge.
        if (transform.position.x < xposition - 3)
        {   
            if(move_again == -1)
            {
                // Starts bobbing at once, every 1.5 seconds. Setting move_again to 0 stops this
                // from being repeated and arms the first move step.
                InvokeRepeating("updownmove", 0, 1.5f);
                move_again = 0;

            }
            transform.position = new Vector3(
                transform.position.x,
                Mathf.Clamp(transform.position.y, lower_point, upper_point),
                transform.position.z);
            // Each time a move step ends, the drone halts sideways, keeps its vertical speed, and
            // the next step is queued 3 seconds later.
            if (stop_enemy)
            {
                Invoke("movesmall", 3);
                GetComponent<Rigidbody2D>().velocity = new Vector2(0, GetComponent<Rigidbody2D>().velocity.y);
                stop_enemy = false;
            }
            // Fires at most once per fire_power seconds; the flag is cleared here and restored by
            // the timer.
            if (is_invoke)
            {
                fire();
                Invoke("cancelisinvoke", fire_power);
                is_invoke = false;
            }
        } 
	}
}
