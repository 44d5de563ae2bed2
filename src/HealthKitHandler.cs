/*
 * Reuses one health kit object. After 120 seconds and then every 50, it is placed past the right
 * screen edge at a random height between 15% and 70% of the view and sent left at 3 units per
 * second.
 */
using UnityEngine;

public class HealthKitHandler : MonoBehaviour {

	public GameObject healthkit;
	Rigidbody2D rigid;

	// Use this for initialization
	void Start () {
		rigid = healthkit.GetComponent<Rigidbody2D> ();
		InvokeRepeating ("generate", 120f, 50f);
	}



	void generate()
	{
		rigid.velocity = Vector2.zero;	
		healthkit.SetActive (true);
		Vector3 v = Camera.main.ViewportToWorldPoint (new Vector3 (1.6f, Random.Range (0.15f, 0.7f), 0));
		healthkit.transform.position = new Vector3 (v.x, v.y, 0);
		rigid.velocity = Vector2.left * 3;
	}
}
