/*
 * Each frame, every object tagged "coins" within 2 units of this object is pulled toward it at 5
 * units per second.
 */
using UnityEngine;

public class MagnetPower : MonoBehaviour {

	private GameObject[] currentCoins;
	private float magnet_range = 2;




	void Update ()
	{
		currentCoins = GameObject.FindGameObjectsWithTag("coins");
		foreach (GameObject cc in currentCoins)
		{
			if (Vector3.Distance(cc.transform.position, transform.position) <magnet_range )
			{
				cc.transform.Translate((transform.position - cc.transform.position).normalized * 5 * Time.deltaTime, Space.World);
			}
		}
	}
}
