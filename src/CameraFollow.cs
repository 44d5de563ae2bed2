/*
 * Locks the camera to the target's x each frame while pinning y to 0 and z to -10. Start logs the
 * orthographic size and screen height.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

    public Transform target;
    float distance;
	// Use this for initialization
	void Start () {
        print(Camera.main.orthographicSize);
        print(Screen.height);
        distance = transform.position.x - target.position.x;
	}
    // Update is called once per frame
    void Update () {
        transform.position = new Vector3(
                target.position.x,
                0,
                -10);
	}
}
