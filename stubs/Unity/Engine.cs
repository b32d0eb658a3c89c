// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform) and the host's player loop. No renderer and no physics:
// objects live in one scene list, messages are called by name, and frames are played on demand.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>Destroys at once: a GameObject leaves the scene with its children, a Component leaves its GameObject.</summary>
		public static void Destroy (Object obj) {
			if (obj is GameObject go) {
				go.DestroyTree ();
			} else if (obj is Component c && !c.destroyed) {
				c.gameObject.components.Remove (c);
				(c as MonoBehaviour)?.Disable ();
				c.destroyed = true;
			}
		}

		public static void DontDestroyOnLoad (Object obj) {
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go) {
				go.kept = true;
			}
		}

		public static T FindObjectOfType<T> () where T : Object {
			foreach (GameObject go in GameObject.scene.ToArray ()) {
				if (go.activeInHierarchy) {
					T found = go.GetComponent<T> ();
					if (found != null) {
						return found;
					}
				}
			}
			return null;
		}

		static bool Gone (Object o) {
			return (object)o == null || o.destroyed;
		}

		public static bool operator == (Object a, Object b) {
			return Gone (a) || Gone (b) ? Gone (a) && Gone (b) : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool (Object o) {
			return !Gone (o);
		}

		public override bool Equals (object other) {
			return other is Object o ? this == o : other == null && destroyed;
		}

		public override int GetHashCode () {
			return base.GetHashCode ();
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		internal bool kept;
		bool active = true;

		/// <summary>
		/// Any string is accepted as a tag here; Unity throws when a tag is set that is not defined
		/// in its tag manager.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject (string name = "GameObject") {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			scene.Add (this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool CompareTag (string other) {
			return tag == other;
		}

		/// <summary>Turning an object on wakes and enables its behaviours and its children's; turning it off disables them.</summary>
		public void SetActive (bool value) {
			if (active == value) {
				return;
			}
			List<GameObject> tree = Tree ().Where (go => go.activeInHierarchy != value).ToList ();
			active = value;
			foreach (GameObject go in tree) {
				if (go.activeInHierarchy == value) {
					foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour> ().ToArray ()) {
						if (value) {
							b.Wake ();
						} else {
							b.Disable ();
						}
					}
				}
			}
		}

		public T AddComponent<T> () where T : Component {
			T c = (T)Activator.CreateInstance (typeof(T), true);
			c.gameObject = this;
			components.Add (c);
			if (c is MonoBehaviour b && activeInHierarchy) {
				b.Wake ();
			}
			return c;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>Searches this object, then its children depth first; inactive ones count too.</summary>
		public T GetComponentInChildren<T> () {
			// Unity's parameterless GetComponentInChildren skips inactive objects; this stub
			// searches them as well.
			return Tree ().Select (go => go.GetComponent<T> ()).FirstOrDefault (c => c != null);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return scene.Where (go => go.activeInHierarchy && go.tag == tag).ToArray ();
		}

		/// <summary>Calls the named method, public or not, on each MonoBehaviour; an inactive object gets nothing.</summary>
		public void SendMessage (string methodName, object value) {
			// Where no behaviour has the method, nothing happens here; Unity's default
			// RequireReceiver option logs an error.
			if (activeInHierarchy) {
				foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToArray ()) {
					b.Call (methodName, value);
				}
			}
		}

		internal IEnumerable<GameObject> Tree () {
			yield return this;
			foreach (Transform child in transform.children.ToArray ()) {
				foreach (GameObject go in child.gameObject.Tree ()) {
					yield return go;
				}
			}
		}

		internal void DestroyTree () {
			if (destroyed) {
				return;
			}
			foreach (Transform child in transform.children.ToArray ()) {
				child.gameObject.DestroyTree ();
			}
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToArray ()) {
				b.Disable ();
			}
			transform.SetParent (null);
			foreach (Component c in components) {
				c.destroyed = true;
			}
			destroyed = true;
			scene.Remove (this);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public bool CompareTag (string other) {
			return gameObject.CompareTag (other);
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> () {
			return gameObject.GetComponentInChildren<T> ();
		}
	}

	public class Behaviour : Component {
		bool on = true;

		public bool enabled {
			get { return on; }
			set {
				if (on != value) {
					on = value;
					EnabledChanged ();
				}
			}
		}

		internal virtual void EnabledChanged () {
		}
	}

	public class Coroutine {
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal float resumeAt;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awake, onEnableCalled, started;

		public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }

		/// <summary>Runs the coroutine at once up to its first yield.</summary>
		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine co = new Coroutine { routine = routine, owner = this };
			PlayerLoop.Step (co);
			return co;
		}

		internal override void EnabledChanged () {
			if (!awake || !gameObject.activeInHierarchy) {
				return;
			}
			if (enabled) {
				Enable ();
			} else {
				Disable ();
			}
		}

		internal void Wake () {
			if (!awake) {
				awake = true;
				Call ("Awake", null);
			}
			if (enabled && !destroyed) {
				Enable ();
			}
		}

		void Enable () {
			if (!onEnableCalled) {
				onEnableCalled = true;
				Call ("OnEnable", null);
			}
		}

		internal void Disable () {
			if (onEnableCalled) {
				onEnableCalled = false;
				Call ("OnDisable", null);
			}
		}

		internal object Call (string methodName, object value) {
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) {
				return null;
			}
			try {
				return method.Invoke (this, method.GetParameters ().Length == 1 ? new[] { value } : null);
			} catch (TargetInvocationException e) {
				// The exception goes on to the caller, so an error in Start or Update ends the
				// frame and Play; Unity logs such an exception and goes on with the other
				// behaviours.
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				throw;
			}
		}
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		Vector3 euler;

		public Vector3 localPosition;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3 (1f, 1f, 1f);

		/// <summary>The parent's position plus localPosition; no rotation or scale is applied.</summary>
		public Vector3 position {
			// Unity also applies the parent's rotation and scale to a child's world position.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>Each axis reads back in 0 to 360, so -10 reads 350.</summary>
		public Vector3 localEulerAngles {
			get { return new Vector3 (Wrap (euler.x), Wrap (euler.y), Wrap (euler.z)); }
			set { euler = value; }
		}

		public Transform parent { get { return parentTransform; } set { SetParent (value); } }
		public int childCount { get { return children.Count; } }

		static float Wrap (float angle) {
			return (angle % 360f + 360f) % 360f;
		}

		/// <summary>Keeps the world position.</summary>
		public void SetParent (Transform newParent) {
			Vector3 world = position;
			parentTransform?.children.Remove (this);
			parentTransform = newParent;
			newParent?.children.Add (this);
			position = world;
		}

		public Transform GetChild (int index) {
			return children[index];
		}
	}

	/// <summary>
	/// The host's player loop. Play runs frames of FrameTime seconds: the scene's first frame at time 0,
	/// then one each FrameTime until the given game time has passed. Each frame calls Start once for
	/// behaviours not yet started, then Update, then resumes the coroutines that are due.
	/// </summary>
	public static class PlayerLoop {
		public const float FrameTime = 1f / 32f;
		static List<Coroutine> coroutines = new List<Coroutine> ();
		static int frame = -1;

		/// <summary>A fresh scene: every object is destroyed, kept ones too, and time starts again.</summary>
		public static void NewScene () {
			foreach (GameObject go in GameObject.scene.ToArray ()) {
				Object.Destroy (go);
			}
			coroutines.Clear ();
			frame = -1;
			Time.time = 0f;
			Application.loadedLevel = 0;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}

		public static void Play (float seconds) {
			int last = frame + (int)Math.Round (seconds / FrameTime) + (frame < 0 ? 1 : 0);
			while (frame < last) {
				frame++;
				Time.time = frame * FrameTime;
				Frame ();
			}
		}

		static void Frame () {
			MonoBehaviour[] live = GameObject.scene.ToArray ().SelectMany (go => go.components.OfType<MonoBehaviour> ()).ToArray ();
			foreach (MonoBehaviour b in live) {
				if (!b.started && b.isActiveAndEnabled && !b.destroyed) {
					b.started = true;
					if (b.Call ("Start", null) is IEnumerator routine) {
						b.StartCoroutine (routine);
					}
				}
			}
			foreach (MonoBehaviour b in live) {
				if (b.started && b.isActiveAndEnabled && !b.destroyed) {
					b.Call ("Update", null);
				}
			}
			foreach (Coroutine co in coroutines.ToArray ()) {
				if (co.resumeAt <= Time.time) {
					coroutines.Remove (co);
					Step (co);
				}
			}
		}

		internal static void Step (Coroutine co) {
			if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy || !co.routine.MoveNext ()) {
				return;
			}
			WaitForSeconds wait = co.routine.Current as WaitForSeconds;
			co.resumeAt = wait == null ? Time.time + FrameTime : Time.time + wait.seconds;
			coroutines.Add (co);
		}
	}
}
