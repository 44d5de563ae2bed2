using UnityEngine;

public class MagnetPower : MonoBehaviour {

	private GameObject[] currentCoins;
	private float MangetPower = 2;




	void Update ()
	{
		currentCoins = GameObject.FindGameObjectsWithTag("coins");
		foreach (GameObject cc in currentCoins)
		{
			if (Vector3.Distance(cc.transform.position, transform.position) <MangetPower )
			{
				cc.transform.Translate((transform.position - cc.transform.position).normalized * 5 * Time.deltaTime, Space.World);
			}
		}
	}
}
