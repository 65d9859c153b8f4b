// Stand-in for the Unity engine's values and built-in components (UnityEngine): plain holders
// of what the game's scripts set and read. Not Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }

		public static Vector3 operator * (Vector3 v, float d) {
			return new Vector3 (v.x * d, v.y * d, v.z * d);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}
	}

	/// <summary>
	/// A holder of the rotation, as Euler angles.
	/// </summary>
	public struct Quaternion {
		public Vector3 eulerAngles;
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {
	}

	public class Collision {
		public GameObject gameObject;

		public Collision (GameObject other) {
			gameObject = other;
		}

		public Transform transform { get { return gameObject.transform; } }
	}

	public class Rigidbody : Component {
		public bool isKinematic;
		public Vector3 velocity;

		/// <summary>
		/// Mass is ignored (as if 1), and velocity never moves the position here; Unity divides by
		/// mass and moves the body in its physics steps.
		/// </summary>
		public void AddForce (Vector3 force) {
			velocity = velocity + force * Time.deltaTime;
		}
	}

	public class Animator : Behaviour {
		Dictionary<string, object> parameters = new Dictionary<string, object> ();

		public void SetFloat (string name, float value) {
			parameters [name] = value;
		}

		public void SetBool (string name, bool value) {
			parameters [name] = value;
		}

		public float GetFloat (string name) {
			object value;
			return parameters.TryGetValue (name, out value) ? (float)value : 0;
		}

		public bool GetBool (string name) {
			object value;
			return parameters.TryGetValue (name, out value) && (bool)value;
		}
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	public class LensFlare : Behaviour {
	}

	public class MeshRenderer : Component {
		public bool enabled = true;
		public Material material;
	}

	public class Material : Object {
	}

	public class Sprite : Object {
	}

	public class RuntimeAnimatorController : Object {
	}
}
