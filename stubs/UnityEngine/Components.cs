// Stand-in for the Unity engine: the built-in components that src/ uses.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	// Moves its object by velocity each frame (see Engine).
	public class Rigidbody2D : Component {
		public Vector2 velocity;
	}

	// A box of its size around the object's position.
	public class Collider2D : Behaviour {
		public bool isTrigger;
		public Vector2 size = new Vector2(1, 1);
	}

	public class Collision2D {
		public Collider2D collider { get; internal set; }
		public GameObject gameObject => collider.gameObject;
	}

	public struct Bounds {
		public Vector3 size;
	}

	public class Material : Object {
		public Vector2 mainTextureOffset;
	}

	// A blank placeholder: nothing is drawn.
	public class Renderer : Component {
		public Material material = new Material();
		public Bounds bounds;
	}

	public class MeshRenderer : Renderer {
		public string sortingLayerName = "Default";
	}

	// Keeps the parameters set on it.
	public class Animator : Behaviour {
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public void SetFloat(string name, float value) { floats[name] = value; }
		public void SetInteger(string name, int value) { ints[name] = value; }
		public int GetInteger(string name) => ints.TryGetValue(name, out int value) ? value : 0;
	}

	public class AudioClip : Object { }

	// Prints what plays: a line when its clip starts and stops, and one for each one-shot sound
	// that the listener's volume lets be heard.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public void Play() { Console.WriteLine("(" + clip?.name + ") on"); }
		public void Stop() { Console.WriteLine("(" + clip?.name + ") off"); }
		public void PlayOneShot(AudioClip clip) {
			if (AudioListener.volume > 0) Console.WriteLine("(sound) " + clip?.name);
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}
}
