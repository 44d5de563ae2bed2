/*
 * Turns viewport coordinates into world points through the main camera. Start caches the
 * bottom-left and top-right screen corners at depth 10.
 */
using UnityEngine;

public class CameraPositions : MonoBehaviour {
    /// <summary>
    /// Read by other scripts; they hold Vector3.zero until this Start assigns them.
    /// </summary>
    public static Vector3 min_VtoW, max_VtoW;
    // Use this for initialization
    void Start () {
        min_VtoW = ViewtoWorld(0, 0, 10);
        max_VtoW = ViewtoWorld(1, 1, 10);
    }
    public static Vector3 ViewtoWorld(float x, float y, float z)
    {
        return Camera.main.ViewportToWorldPoint(new Vector3(x, y, z));
    }
}
