/*
 * Each ebullet trigger or enemy collision takes 0.1 off image.fillAmount of the Player found on
 * this object or its parents. The shield deactivates once that value reaches zero or below.
 */
using UnityEngine;

public class Sheild : MonoBehaviour {

	Player player;

	void Start(){
		player = transform.GetComponentInParent<Player>();
	}

	void OnTriggerEnter2D(Collider2D col){
		if(col.tag == "ebullet"){
			player.image.fillAmount -= .1f;

			//disable shield
			if(player.image.fillAmount <= 0f){
				gameObject.SetActive(false);
			}
		}
	}

	void OnCollisionEnter2D(Collision2D col){
		if(col.collider.tag == "enemy"){
			player.image.fillAmount -= .1f;
			
			//disable shield
			if(player.image.fillAmount <= 0f){
				gameObject.SetActive(false);
			}
		}
	}
}
