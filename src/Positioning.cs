/*
 * At start-up, places each object along one axis using a float passed through
 * CameraPositions.ViewtoWorld, and leaves its other coordinates as they were. players and
 * colliders take the result's x, and the _horizontal sets take its y. Each float array is read at
 * the same index as its object array, so it needs at least as many entries.
 */
using UnityEngine;

public class Positioning : MonoBehaviour {
	public GameObject[] players;
	public float[] playersize;

	public GameObject[] players_horizontal;
	public float[] playersize_horizontal;
	
	public GameObject[] colliders;
	public float[] collidersize;

	public GameObject[] colliders_horizontal;
	public float[] collidersize_horizontal;

	void Awake () {
		
	
	}

	void Start () {
		for(int i=0; i<players.Length; i++){
			
			Vector3 player_vector = CameraPositions.ViewtoWorld(playersize[i], 0f, 0f);			
			// Players are offset by half their renderer width so that an edge, not the centre,
			// lands on the mark. A mark of -4 and a sprite 2 wide give x = -3.
			players[i].transform.position = new Vector3(player_vector.x + players[i].GetComponent<Renderer>().bounds.size.x/2, players[i].transform.position.y, 
			                                            players[i].transform.position.z );
		
		}

		for(int i=0; i<players_horizontal.Length; i++){
			Vector3 player_vector = CameraPositions.ViewtoWorld(0f, playersize_horizontal[i], 0f);			
			players_horizontal[i].transform.position = new Vector3(players_horizontal[i].transform.position.x, player_vector.y + players_horizontal[i].GetComponent<Renderer>().bounds.size.y/2, 
			                                                       players_horizontal[i].transform.position.z );

		}

		//colliders
		for(int i=0; i<colliders.Length; i++){		
			
			Vector3 collider_vector = CameraPositions.ViewtoWorld(collidersize[i], 0f, 0f);			
			// Colliders are placed by their centre, with no bounds offset.
			colliders[i].transform.position = new Vector3(collider_vector.x, colliders[i].transform.position.y, 
			                                              colliders[i].transform.position.z );
		}

		//  horizontal colliders
		for(int i=0; i<colliders_horizontal.Length; i++){		
			
			Vector3 collider_vector = CameraPositions.ViewtoWorld(0f, collidersize_horizontal[i], 0f);			
			colliders_horizontal[i].transform.position = new Vector3(colliders_horizontal[i].transform.position.x, collider_vector.y, 
			                                                         colliders_horizontal[i].transform.position.z );
		}


	}

}
