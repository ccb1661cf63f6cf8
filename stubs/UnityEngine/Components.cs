// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour (coroutines, messages), Transform,
// RectTransform, Collider, Rigidbody, the yield instructions and the script attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		internal GameObject go;

		internal virtual void ResetForClone() { }

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		/// <summary>
		/// CompareTag compares any string plainly here, whereas Unity reports an error when the tag
		/// is not defined in the project.
		/// </summary>
		public override string name { get { return (object)go != null ? go.name : base.name; } set { if ((object)go != null) go.name = value; else base.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag(string tag) { return go.tag == tag; }

		public T GetComponent<T>() { return destroyed ? default(T) : go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return destroyed ? null : go.GetComponent(type); }
		public Component GetComponent(string type) { return destroyed ? null : go.GetComponent(type); }
		public T[] GetComponents<T>() { return destroyed ? new T[0] : go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return destroyed ? default(T) : go.GetComponentInChildren<T>(); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			go.SendMessage(methodName, value, options);
		}
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			go.SendMessageUpwards(methodName, value, options);
		}
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { go.SendMessageUpwards(methodName, options); }
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled
		{
			get { return on; }
			set { if (on == value) return; on = value; Engine.EnabledChanged(this); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enabledState;

		internal override void ResetForClone() { awoken = started = enabledState = false; }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			object[] args;
			var m = Engine.PickReceiver(GetType(), methodName, value, out args);
			if (m == null || m.ReturnType != typeof(IEnumerator))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine;
			try { routine = (IEnumerator)m.Invoke(this, args); }
			catch (Exception e) { Debug.LogException(e); return null; }
			return Engine.StartCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(c => ReferenceEquals(c.owner, this) && c.routine == routine); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(c => ReferenceEquals(c.owner, this) && c.method == methodName); }

		public void Invoke(string methodName, float time) { StartCoroutine(InvokeLater(methodName, time)); }
		IEnumerator InvokeLater(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			object[] args;
			var m = Engine.PickReceiver(GetType(), methodName, null, out args);
			if (m != null) Engine.Invoke(this, m, args);
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();

		internal override void ResetForClone() { parentT = null; children = new List<Transform>(); }

		public Vector3 localPosition { get; set; }
		Quaternion localRot = Quaternion.identity;
		public Quaternion localRotation { get { return localRot; } set { localRot = value.normalized; } }

		public Vector3 position
		{
			get { return (object)parentT == null ? localPosition : parentT.position + parentT.rotation * localPosition; }
			set { localPosition = (object)parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position); }
		}
		public Quaternion rotation
		{
			get { return (object)parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = (object)parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
		public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }
		public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }

		/// Moves in the object's own axes.
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public Transform parent { get { return parentT; } set { SetParent(value); } }
		public void SetParent(Transform newParent) { SetParent(newParent, true); }
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if ((object)newParent == this) return;
			Vector3 p = position;
			Quaternion r = rotation;
			if ((object)parentT != null) parentT.children.Remove(this);
			parentT = newParent == null ? null : newParent; // a destroyed parent is none, as the engine takes it
			if ((object)parentT != null) parentT.children.Add(this);
			if (worldPositionStays) { position = p; rotation = r; }
			if (gameObject.activeInHierarchy) Engine.Activate(gameObject); else Engine.Deactivate(gameObject);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		/// A child by name, or a path of names separated by '/'; inactive children too.
		public Transform Find(string name)
		{
			Transform at = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in at.children) if (child.name == part) { next = child; break; }
				if ((object)next == null) return null;
				at = next;
			}
			return at;
		}
		public Transform FindChild(string name) { return Find(name); }
	}

	public class RectTransform : Transform
	{
		public Vector2 offsetMin { get; set; }
		public Vector2 offsetMax { get; set; }
		/// The size, kept centred where it was.
		public Vector2 sizeDelta
		{
			get { return offsetMax - offsetMin; }
			set { Vector2 c = (offsetMin + offsetMax) / 2; offsetMin = c - value / 2; offsetMax = c + value / 2; }
		}
		/// The rectangle around the pivot at its centre, sized by the offsets.
		public Rect rect
		{
			get
			{
				// Anchors and pivot play no part. The width is offsetMax.x − offsetMin.x and the
				// rectangle is centred on the pivot, which matches Unity only for a centred pivot
				// with both anchors at one point.
				float w = offsetMax.x - offsetMin.x, h = offsetMax.y - offsetMin.y;
				return new Rect(-w / 2, -h / 2, w, h);
			}
		}
	}

	/// Physics queries treat it as an axis-aligned box of this size around its object's position.
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Vector3 size { get; set; } = new Vector3(1, 1, 1);
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// The velocity is only stored. Unlike Unity's physics step, nothing here moves the object
		/// by it.
		/// </summary>
		public Vector3 velocity { get; set; }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int resumeFrame;
		internal double resumeTime;
		internal bool done;
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type requiredType;
		public RequireComponent(Type requiredComponent) { requiredType = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
