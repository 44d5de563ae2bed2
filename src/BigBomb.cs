/*
 * Halts a moving bomb once it passes the horizontal screen center, then detonates it shortly
 * after. Start captures the world x of that center. Update compares the bomb's x to it and, once
 * past, zeroes its velocity and schedules startBlast for 0.3 seconds later. startBlast swaps the
 * bomb visual for the blast visual, plays the sound and destroys the object a second later.
 */
using UnityEngine;

public class BigBomb : MonoBehaviour {
    float x_position;
    Rigidbody2D rigid;
    public GameObject blast;
    public GameObject bomb;
    public AudioClip blast_sound;
    AudioSource audio;
    /// <summary>
    /// Keeps the blast from being scheduled more than once, since Update keeps seeing the bomb past
    /// the center every frame.
    /// </summary>
    bool is_invoke = true;
    // Use this for initialization
    void Start () {
        audio = GetComponent<AudioSource>();
        // Viewport (0.5, 1) at depth 10 gives the center's world x; it is read once, so later
        // camera movement does not change it.
        x_position = CameraPositions.ViewtoWorld(0.5f, 1f, 10f).x;
        rigid = GetComponent<Rigidbody2D>();

    }
    void startBlast()
    {
        bomb.SetActive(false);
        print("blast");
        audio.PlayOneShot(blast_sound);
        blast.SetActive(true);
        Destroy(this.gameObject, 1f);
    }
    

    /// <summary>
    /// Restores the pre-blast visuals and re-arms the trigger flag, then deactivates the object.
    /// </summary>
    void reset()
    {
        bomb.SetActive(true);
        blast.SetActive(false);
 
        is_invoke = true;
        this.gameObject.SetActive(false);
       
    }
	// Update is called once per frame
	void Update () {
        

        if(transform.position.x > x_position)
        {
            print("started ");
            if(is_invoke)
            {
                print("invoked");
                rigid.velocity = Vector2.zero;
                is_invoke = false;
                Invoke("startBlast", 0.3f);
            }
           
        }
	}

}
