/*
 * While Player.is_ground is false, holding the pointer draws the object toward the pointer's world
 * position, shifted right by xOffSet. While it is true, the stored target's y is set to zero.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour {
	private Vector2 newposition;
	public float moveToTapSpeed = 10f;
	public float xOffSet = 1.5f;

	// Use this for initialization
	void Start () {
		newposition = transform.position;
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Player.is_ground == false){
			if(Input.GetMouseButton(0)){
				newposition = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x + xOffSet, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
				// MoveTowards caps each step at moveToTapSpeed * deltaTime, e.g. 10 * 0.02 = 0.2
				// units a frame, so the object glides rather than jumps.
				transform.position = Vector3.MoveTowards(transform.position, newposition, moveToTapSpeed * Time.deltaTime);
			}
		}
		else{
			newposition = new Vector2(newposition.x, 0f);
		}
		
	}
	public void setPosition(){
		newposition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
	}
}
