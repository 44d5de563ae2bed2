/*
 * During Awake, spawns at the origin the backdrop prefab whose index is saved under the "BG" key;
 * a missing key yields 0.
 */
using UnityEngine;

public class BgManger : MonoBehaviour {
    public GameObject[] BGList;
    int i;
    void Awake()
    {
        i = PlayerPrefs.GetInt("BG");
        Instantiate(BGList[i], new Vector3(0, 0, 0), Quaternion.identity);
    }
}
