// Stand-in for the Unity engine's objects (UnityEngine): GameObjects, their components and
// transforms, with only what the game's scripts call. Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// False for null and for a destroyed object, or a component of one.
		/// </summary>
		public static implicit operator bool (Object o) {
			Component c = o as Component;
			return (object)o != null && !o.destroyed && (c == null || c.gameObject);
		}

		public static void Destroy (Object obj) {
			// This takes effect at once and calls no OnDestroy, unlike Unity, which destroys at
			// the end of the frame and calls OnDestroy.
			obj.destroyed = true;
			GameObject g = obj as GameObject;
			if (g != null)
				foreach (Transform child in g.transform.children)
					Destroy (child.gameObject);
		}

		/// <summary>
		/// Copies a GameObject with its children and components into the loaded scene.
		/// </summary>
		public static T Instantiate<T> (T original) where T : Object {
			// Only a GameObject can be copied here, and any other Object throws; Unity copies a
			// component's whole GameObject and returns the copy's component.
			return Copy (original as GameObject, null) as T;
		}

		static GameObject Copy (GameObject original, Transform parent) {
			GameObject copy = new GameObject (original.name);
			copy.tag = original.tag;
			copy.SetActive (original.activeSelf);
			foreach (Component c in original.components) {
				if (!(c is Transform)) {
					Component k = (Component)c.MemberwiseClone ();
					k.gameObject = copy;
					copy.components.Add (k);
				}
			}
			copy.transform.position = original.transform.position;
			copy.transform.eulerAngles = original.transform.eulerAngles;
			copy.transform.parent = parent;
			foreach (Transform child in original.transform.children)
				Copy (child.gameObject, copy.transform);
			return copy;
		}

		/// <summary>
		/// The first T on an active GameObject of the loaded scene.
		/// </summary>
		public static T FindObjectOfType<T> () where T : Object {
			foreach (GameObject g in Engine.objects) {
				T found = g && g.activeInHierarchy ? g.GetComponent<T> () : null;
				if (found != null)
					return found;
			}
			return null;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			// No OnEnable or OnDisable is called, unlike Unity.
			active = value;
		}

		public T AddComponent<T> () where T : Component, new () {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () {
			foreach (Component c in components)
				if (c is T found)
					return found;
			return default (T);
		}

		public T GetComponentInChildren<T> () {
			T found = GetComponent<T> ();
			foreach (Transform child in transform.children)
				if (found == null)
					found = child.gameObject.GetComponentInChildren<T> ();
			return found;
		}

		/// <summary>
		/// Calls the method, even a private one, on every MonoBehaviour of this object.
		/// </summary>
		public void SendMessage (string methodName, object value) {
			// A behaviour without the method is skipped silently; Unity by default logs an error
			// when no component receives the message.
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour)
					Engine.Call ((MonoBehaviour)c, methodName, value);
		}

		/// <summary>
		/// Active objects only.
		/// </summary>
		public static GameObject Find (string name) {
			foreach (GameObject g in Engine.objects)
				if (g.name == name && g && g.activeInHierarchy)
					return g;
			return null;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> () {
			return gameObject.GetComponentInChildren<T> ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {

		public void Invoke (string methodName, float time) {
			Engine.Schedule (this, () => Engine.Call (this, methodName), time, 0);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			Engine.Schedule (this, () => Engine.Call (this, methodName), time, repeatRate);
		}

		/// <summary>
		/// Runs to the first yield at once; the rest is resumed by the frames.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) {
			Engine.Resume (this, routine);
		}

		public static void print (object message) {
			Console.WriteLine (message);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		Vector3 angles;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();

		/// <summary>
		/// Each angle kept in 0..360.
		/// </summary>
		public Vector3 eulerAngles {
			get { return angles; }
			set { angles = new Vector3 (Wrap (value.x), Wrap (value.y), Wrap (value.z)); }
		}

		static float Wrap (float angle) {
			angle %= 360;
			return angle < 0 ? angle + 360 : angle;
		}

		public Quaternion rotation {
			get { return new Quaternion { eulerAngles = angles }; }
			set { eulerAngles = value.eulerAngles; }
		}

		public Vector3 forward {
			get {
				double pitch = angles.x * Math.PI / 180, yaw = angles.y * Math.PI / 180;
				return new Vector3 ((float)(Math.Sin (yaw) * Math.Cos (pitch)), (float)-Math.Sin (pitch), (float)(Math.Cos (yaw) * Math.Cos (pitch)));
			}
		}

		public void Rotate (Vector3 eulers) {
			// This adds to the Euler angles, whereas Unity composes the turn about local axes,
			// which can differ when several angles are non-zero.
			eulerAngles = angles + eulers;
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) {
			return children [index];
		}

		public Transform FindChild (string name) {
			return children.Find (c => c.gameObject.name == name);
		}
	}
}
