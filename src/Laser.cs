using UnityEngine;

public class Laser : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{	
			
	}
	
	// Update is called once per frame
	void Update () 
	{	
		transform.Translate (Vector3.right * 2 * Time.deltaTime,Space.Self);
		// Gone once it has crossed the screen's right edge.
		if (transform.position.x > CameraPositions.max_VtoW.x) {
			Destroy (gameObject);
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		print (col.gameObject);
	}


	void OnTriggerStay2D(Collider2D col)
	{
		print ("stay "+col.gameObject);
	}

	void OnCollisionEnter2D(Collision2D col)
	{
		print ("collll "+col.gameObject);
	}

	void OnTriggerExit2D(Collider2D other)
	{
		print ("exit "+other.gameObject);
	}

}
