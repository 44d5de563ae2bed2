/*
 * Activates only the ship object whose index matches the saved selected_ship preference, and
 * deactivates the rest.
 */
using UnityEngine;

public class PlayerSelection: MonoBehaviour {
	
	public GameObject[] players;

	void Awake(){
		int indexOfShip = PlayerPrefs.GetInt("selected_ship");

		for(int i=0; i< players.Length; i++){
			if(i != indexOfShip){
				players[i].SetActive(false);
			}
			else{
				players[i].SetActive(true);
			}
		}
	}
}
