/*
 * Scrolls a quad's texture sideways by wrapping its offset every frame, and applies the named
 * sorting layer each frame.
 */
using UnityEngine;

public class Background : MonoBehaviour {

    public float speed;
    MeshRenderer mr;
    Material mat;
    public string layer;
    // Use this for initialization
    void Start() {

        mr = GetComponent<MeshRenderer>();
        mat = GetComponent<Renderer>().material;
    }

    // Update is called once per frame
    void Update() {
        mr.sortingLayerName = layer;
        // The modulo keeps the offset in [0,1) for a positive speed; for example, speed 0.1 at 12
        // seconds gives 0.2.
        mat.mainTextureOffset = new Vector2(((speed * Time.time) % 1), 0);
    }
}
