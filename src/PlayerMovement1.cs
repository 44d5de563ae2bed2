/*
 * Moves and tilts the player from pointer input while the shared Player.is_ground flag is false.
 * While the flag is true, swipes of the first touch become gun commands on the Player component.
 * When airborne, a held button draws the object toward the clamped pointer position and tilts it
 * toward that side, and releasing eases the rotation back to upright. Boundary12 holds the clamp
 * limits.
 */
using UnityEngine;

[System.Serializable]
public class Boundary12 {

	public float xMin;
	public float xMax;
	public float zMin;
	public float zMax;
}

public class PlayerMovement1 : MonoBehaviour {
	//rotation
	public float tiltSpeed;
	public float maxTilt;

	//boundary
	public Boundary12 boundary;

	//slerp after finger lift
	public float alpha;

	private Touch firstDetectedTouch;

	public Vector3 dragDistance;  

	public float dragSpeed = 10f;
	public float dragOffset = 1.5f;
	private Player player;
	private Vector2 swipeStartPos;
	private Vector2 current;

	void Awake(){
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
	}

	// Update is called once per frame
	void Update () {
		if(Player.is_ground == false){


			Vector2 newPosition;

			if(Input.GetMouseButton(0)){
				newPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				
				newPosition.x = Mathf.Clamp(newPosition.x, boundary.xMin, boundary.xMax);
				// dragOffset is added after clamping, so the target can rise up to dragOffset
				// above zMax. Here zMin and zMax bound world y.
				newPosition.y = Mathf.Clamp(newPosition.y, boundary.zMin, boundary.zMax) + dragOffset;
				
				transform.position = Vector3.MoveTowards(transform.position, newPosition, dragSpeed * Time.deltaTime);
				
				// A pointer left of world x 0 targets +maxTilt about z, and any other position
				// targets -maxTilt. Slerp by deltaTime * tiltSpeed closes part of the gap each
				// frame.
				Quaternion targetRotation = Quaternion.Euler(0, 0, newPosition.x < 0 ? maxTilt : -maxTilt);
				transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * tiltSpeed);
				
				
			} 
			else
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.identity, Time.deltaTime * tiltSpeed);



		}
		else{
			if ( Input.touchCount > 0 )
			{
				firstDetectedTouch=Input.GetTouch(0);
				switch (Input.touches[0].phase)
				{
				case TouchPhase.Began:
					swipeStartPos = Input.GetTouch(0).position;
					break;
					
				case TouchPhase.Moved:
					float deltaY = Input.GetTouch(0).position.y-swipeStartPos.y;
					// Resetting the start on each Moved frame makes deltaY a per-frame change. A
					// swipe that rises 5 and then falls 3 calls up, then down, and a zero change
					// calls neither.
					swipeStartPos = Input.GetTouch(0).position;
					
					
					if (deltaY>0)
					{
						player.gunUp_pressed();
					}
					else if (deltaY<0)
					{
						player.gunDown_pressed();
					}				
					
					break;
					
				case TouchPhase.Ended:
					player.gunnormal();
					break;
				case TouchPhase.Canceled:
					player.gunnormal();
					break;
					
				default:
					break;
				}
				
			}

		}
		
	}
}
