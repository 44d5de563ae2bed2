using UnityEngine;
using UnityEngine.EventSystems;

public class Test : MonoBehaviour, IPointerDownHandler{
	
	Rect r;
	// Use this for initialization
	void Start () {
		r = new Rect (Screen.width * 0, Screen.height * 0.9f, Screen.width, Screen.height);
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			
			//convert from GUI co-ordinates to Screen co-ordinates
			Vector2 mousePos = Input.mousePosition;
			mousePos = new Vector2 (mousePos.x, Screen.height - mousePos.y);
			
			//see if mouse was inside the GUI Rect when clicked and execute logic
			if (r.Contains (mousePos)) {
				print("helllooooooooo");
			}
		}

	}

	//IPointerDownHandler interface implemettaion
	public void OnPointerDown (PointerEventData data)
	{
		Debug.Log (data.selectedObject);
	}
}
