using UnityEngine;

public class Rotation : MonoBehaviour {
	public int speed;

	// Update is called once per frame
	void Update () {
		transform.Rotate(Vector3.forward * -90 * Time.deltaTime * speed);
	}
}
