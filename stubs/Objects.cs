// A plain stand-in of the Unity engine (not the engine): game objects, their components and the frame loop
// that sends the scripts their messages. Only what Catsplode's scripts and its start use; no physics, no rendering.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }
		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		/// <summary>
		/// The object is marked destroyed and leaves the scene at once, with no child objects,
		/// unlike Unity, which destroys at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) {
			obj.destroyed = true;
			GameObject.scene.Remove(obj as GameObject);
		}

		// Copies a game object with its components into the scene, placed where it is asked.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var o = (GameObject)original;
			var g = new GameObject(o.name + "(Clone)") { tag = o.tag, layer = o.layer };
			// Only this object's components are shallow-copied, without child objects, unlike
			// Unity, which copies the whole hierarchy.
			foreach (var c in o.components.Where(c => !(c is Transform))) {
				var copy = (Component)c.MemberwiseClone();
				copy.gameObject = g;
				g.components.Add(copy);
			}
			g.transform.localPosition = position;
			g.transform.localRotation = rotation;
			return g;
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal float made = Time.time;
		public string tag = "Untagged";
		public int layer;
		public Transform transform;

		// An asset (a prefab) stays out of the scene: it gets no messages and no tag finds it.
		public GameObject(string name = "GameObject", bool asset = false) {
			this.name = name;
			transform = AddComponent<Transform>();
			if (!asset) scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public GUIText guiText => GetComponent<GUIText>();
		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) => scene.FirstOrDefault(g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(g => g.tag == tag).ToArray();

		/// <summary>
		/// A message that no component handles is ignored here, unlike Unity's default, which logs
		/// an error.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (var c in components.ToArray()) Engine.Call(c, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public GUIText guiText => gameObject.guiText;
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	// The engine's loop, run by the host once a frame: Awake and Start for new scripts, FixedUpdate, the physics
	// callbacks that the host reports, Update and OnGUI; then the clock moves on and one-frame input is cleared.
	public static class Engine {
		/// <summary>
		/// FixedUpdate runs exactly once a frame here, unlike Unity, which runs it zero or more
		/// times to keep pace with fixedDeltaTime.
		/// </summary>
		public static void Frame(Action physics = null) {
			var fresh = Behaviours().Where(b => !b.started).ToList();
			foreach (var b in fresh) Call(b, "Awake");
			foreach (var b in fresh) { b.started = true; Call(b, "Start"); }
			Send("FixedUpdate");
			physics?.Invoke();
			Send("Update");
			GUI.screen.Clear();
			Send("OnGUI");
			Time.time += Time.deltaTime;
			Input.down.Clear();
			Input.up.Clear();
			GUI.clicked = null;
		}

		static List<MonoBehaviour> Behaviours() => GameObject.scene.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		static void Send(string message) {
			foreach (var b in Behaviours()) if (b.started && b.gameObject) Call(b, message);
		}

		internal static void Call(Component c, string message, object value = null) {
			var m = c.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Transform parent;

		public Quaternion rotation {
			get => parent ? parent.rotation * localRotation : localRotation;
			set => localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value;
		}
		public Vector3 position => parent ? parent.position + parent.rotation * localPosition : localPosition;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public void Rotate(Vector3 eulers) => localRotation *= Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		public void Rotate(Vector3 axis, float angle) => localRotation *= Quaternion.AngleAxis(angle, axis);
		public void Translate(Vector3 translation) => localPosition += localRotation * translation;

		public void LookAt(Transform target) {
			var d = target.position - position;
			rotation = Quaternion.Euler((float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
		}
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	// Forces change velocity by their ForceMode over one fixed step; nothing moves the body.
	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1, drag, angularDrag = 0.05f;
		public bool freezeRotation, useGravity = true;
		public Quaternion rotation => transform.rotation;
		public void MoveRotation(Quaternion rot) => transform.rotation = rot;
		/// <summary>
		/// The velocity changes at once, and gravity is never applied although useGravity is true,
		/// unlike Unity, which applies both in its physics step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += Change(force, mode);
		public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => angularVelocity += Change(rotation * torque, mode);
		public void AddRelativeTorque(float x, float y, float z) => AddRelativeTorque(new Vector3(x, y, z));

		Vector3 Change(Vector3 f, ForceMode mode) => mode switch {
			ForceMode.Force => f / mass * Time.fixedDeltaTime,
			ForceMode.Acceleration => f * Time.fixedDeltaTime,
			ForceMode.Impulse => f / mass,
			_ => f
		};
	}

	public class Collider : Component { }

	public class CapsuleCollider : Collider {
		public float radius = 0.5f, height = 2;
		public Bounds bounds => new Bounds(transform.position, new Vector3(2 * radius, height, 2 * radius));
	}

	public struct Bounds {
		public Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size / 2; }
		public Vector3 min => center - extents;
	}

	public struct ContactPoint {
		public Vector3 point;
		public ContactPoint(Vector3 point) { this.point = point; }
	}

	// What the host reports to an object that touched another one.
	public class Collision {
		public GameObject gameObject;
		public Rigidbody rigidbody;
		public Collider collider;
		public ContactPoint[] contacts;

		public Collision(GameObject other, params ContactPoint[] contacts) {
			gameObject = other;
			rigidbody = other.rigidbody;
			collider = (Collider)other.GetComponent(typeof(Collider));
			this.contacts = contacts;
		}
	}

	public class MeshRenderer : Component { public bool enabled = true; }
	public class MeshFilter : Component { public Mesh mesh; }
	public class Mesh : Object { }
	public class AudioClip : Object { }
	public class Texture2D : Object { }
	public class GUIText : Component { public string text; }
	public class HingeJoint : Component { }

	public class AudioSource : Component {
		public AudioClip clip;
		public bool isPlaying;
		public void Play() => isPlaying = true;
	}

	// Alive for its duration after its object is made, by the stand-in's clock.
	public class ParticleSystem : Component {
		public float duration = 1;
		public bool IsAlive() => Time.time < gameObject.made + duration;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponentAttribute : Attribute {
		public RequireComponentAttribute(Type type0, Type type1) { }
	}
}
