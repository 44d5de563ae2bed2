// Stand-in for the Unity engine: objects, components, transforms and scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		string objectName;
		public virtual string name { get => objectName; set => objectName = value; }

		// Clones the object with its children and components; references into the original point into the clone.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject clone = Engine.cloneTree(source, null, map);
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (var pair in map.Where(pair => pair.Key is Component && !(pair.Key is Transform)))
				Engine.copyFields(pair.Key, pair.Value, map);
			Engine.wakeTree(clone);
			return (T)map[original];
		}

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		// Takes effect at the end of the frame, or once the given scaled seconds have passed.
		public static void Destroy(Object obj, float t) { Engine.doomed.Add((obj, Engine.time + t)); }
		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.kept = true;
		}
		public override string ToString() => name + " (" + GetType().FullName + ")";
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab, kept, destroyed;
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool inScene => !destroyed && !transform.root.gameObject.prefab;

		/// <summary>
		/// No OnEnable or OnDisable message is sent here, whereas Unity sends them as the object's
		/// scripts become active or inactive.
		/// </summary>
		public void SetActive(bool value) {
			active = value;
			if (value) Engine.wakeTree(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			if (!Engine.building && inScene && activeInHierarchy) Engine.wake(component);
			return component;
		}

		// Also finds subclasses, as Unity does.
		public T GetComponent<T>() {
			foreach (Component c in components)
				if (c is T found) return found;
			return default;
		}
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		/// <summary>
		/// Matches the whole name only, while Unity's GameObject.Find also accepts a path through
		/// the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.active.FirstOrDefault(go => go.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.active.FirstOrDefault(go => go.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.active.Where(go => go.tag == tag).ToArray();
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInParent<T>() {
			for (Transform t = transform; t != null; t = t.parent) {
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public enum Space { World, Self }

	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>
		/// Position and rotation combine the parents' position and rotation only, with no scale,
		/// while Unity's Transform also applies each parent's scale.
		/// </summary>
		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}
		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		// Setting the parent keeps the world position, as in Unity.
		public Transform parent {
			get => parentTransform;
			set {
				Vector3 world = position;
				Quaternion worldRotation = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
				rotation = worldRotation;
			}
		}
		public Transform root => parent == null ? this : parent.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// Searches direct children by exact name only, whereas Unity's Transform.Find also follows
		/// a path through descendants.
		/// </summary>
		public Transform Find(string name) => children.FirstOrDefault(child => child.name == name);
		public Transform FindChild(string name) => Find(name);

		public void Translate(Vector3 translation, Space relativeTo) {
			position += relativeTo == Space.Self ? rotation * translation : translation;
		}
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Engine.time + time, repeat = repeatRate });
		}
		public void CancelInvoke() { Engine.timers.RemoveAll(t => t.owner == this); }
		public void CancelInvoke(string methodName) { Engine.timers.RemoveAll(t => t.owner == this && t.method == methodName); }
		public bool IsInvoking(string methodName) => Engine.timers.Any(t => t.owner == this && t.method == methodName);

		// Runs the routine up to its first yield now, then on from each yield once its wait is over.
		public void StartCoroutine(IEnumerator routine) { Engine.step(new Engine.Routine { owner = this, body = routine }); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForSecondsRealtime {
		internal readonly float seconds;
		public WaitForSecondsRealtime(float time) { seconds = time; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
