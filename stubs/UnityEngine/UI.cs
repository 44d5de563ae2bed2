// Stand-in for the Unity engine's UI, the scene loader and pointer events.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {

	public class Text : MonoBehaviour {
		public string text = "";
	}

	// Its value stays within 0 and 1.
	public class Slider : MonoBehaviour {
		float current;
		public float value { get => current; set => current = Mathf.Clamp(value, 0, 1); }
	}

	// Its fill stays within 0 and 1.
	public class Image : MonoBehaviour {
		float fill = 1;
		public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0, 1); }
	}

	public class Button : MonoBehaviour { }
}

namespace UnityEngine.SceneManagement {

	public struct Scene {
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager {
		// At the end of the frame, with the builder that the host registered for that index.
		public static void LoadScene(int sceneBuildIndex) { Engine.loadLater(sceneBuildIndex); }
		public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
	}
}

namespace UnityEngine.EventSystems {

	public interface IPointerDownHandler {
		void OnPointerDown(PointerEventData eventData);
	}

	public class PointerEventData {
		public GameObject selectedObject { get; set; }
	}
}
