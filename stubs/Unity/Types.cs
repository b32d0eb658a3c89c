// Stand-in for the Unity engine's value types, built-in components and static services
// (Vector3, Quaternion, Color32, colliders, Rigidbody, renderers, sound and particles, Time,
// Debug, Mathf, Random, Application). Components only hold their state: there is no physics,
// rendering or audio output.
using System;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public override string ToString () {
			return string.Format ("({0}, {1}, {2})", x, y, z);
		}
	}

	public struct Quaternion {
	}

	public struct Color32 {
		public byte r, g, b, a;

		public Color32 (byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class Sprite : Object {
	}

	public class Collider : Behaviour {
	}

	public class BoxCollider : Collider {
	}

	public class MeshCollider : Collider {
	}

	/// <summary>A physics contact, as handed to OnCollisionEnter.</summary>
	public class Collision {
		public Collider collider { get; }

		public Collision (Collider collider) {
			this.collider = collider;
		}
	}

	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	public class Rigidbody : Component {
		public bool isKinematic;
		public RigidbodyInterpolation interpolation;
		public float mass = 1f;
		public float angularDrag = 0.05f;
	}

	public class MeshRenderer : Behaviour {
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class Mathf {
		public static float Sin (float f) {
			return (float)Math.Sin (f);
		}
	}

	public static class Time {
		/// <summary>The game time of the current frame, set by the player loop.</summary>
		public static float time { get; internal set; }
	}

	public static class Random {
		static System.Random source = new System.Random ();

		/// <summary>The upper bound is excluded.</summary>
		public static int Range (int min, int max) {
			return source.Next (min, max);
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application {
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string productName = "Construction Machines";
		public static int loadedLevel { get; internal set; }

		/// <summary>A scene load: every root object not kept by DontDestroyOnLoad is destroyed; the scenes themselves are not written.</summary>
		public static void LoadLevel (int index) {
			foreach (GameObject go in GameObject.scene.ToArray ()) {
				if (go.transform.parent == null && !go.kept) {
					Object.Destroy (go);
				}
			}
			loadedLevel = index;
		}
	}
}
