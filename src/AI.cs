/*
 * Moves an object along a looping path around the origin, with a random speed between 1 and 7
 * chosen in Start. Each frame, while the object is at or above y 10 on its first pass, it is
 * pushed along the z axis. Otherwise it is placed at a point built from a cosine and a sine of the
 * elapsed time.
 */
using UnityEngine;

public class AI : MonoBehaviour {

    public float speed;
    private float elapsed;
    private bool isAlive = true;
    private bool check = true;

    // Use this for initialization
    void Start () {
        speed = Random.Range(1f, 7.0f);
        transform.position = new Vector2(0, 0);
    }
	
	// Update is called once per frame
	void Update () {

        if (isAlive)
        {
            if(transform.position.y >= 10f && check)
            {
                transform.position -= Vector3.forward * 5 * Time.deltaTime;

            }
            else
            {
                // Once this branch runs, check stays false, so the first branch is never taken
                // again.
                check = false;
                elapsed = elapsed +  Time.deltaTime;
                // The cosine term swings between -2 and 2 every 4 seconds. For example, at elapsed
                // 1 it is 0, so x is just -speed*deltaTime. y swings between -3 and 3 over 8
                // seconds.
                float x = Mathf.Cos(elapsed * 0.5f * Mathf.PI) * 2f - speed * Time.deltaTime;
                float y = Mathf.Sin(elapsed * 0.5f * Mathf.PI / 2) * 3f;
                Vector2 center = new Vector2(0, 0);
                Vector2 offset = new Vector2(x, y);
                transform.position = center + offset;
            }  
        }
	}

   
}
