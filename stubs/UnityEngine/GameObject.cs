// Stand-in for the Unity engine: GameObject (tag, activity, components, look-ups by name and tag, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true, isAsset, kept;
		Transform t;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool withTransform)
		{
			objectName = name;
			isAsset = Engine.assetDepth > 0;
			if (!isAsset) Engine.live.Add(this);
			if (withTransform) Attach(new Transform());
		}

		/// <summary>
		/// Any string can be set as the tag in this stub; Unity throws a UnityException when the
		/// tag is not defined in the project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public Transform transform { get { return t; } }
		public GameObject gameObject { get { return this; } }
		public bool CompareTag(string tag) { return this.tag == tag; }

		// ---- activity ----
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform x = t; (object)x != null; x = x.parentT) if (!x.gameObject.activeSelfFlag) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			bool now = activeInHierarchy;
			if (!was && now) Engine.Activate(this);
			else if (was && !now) Engine.Deactivate(this);
		}

		// ---- components ----
		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			if (c is Transform) t = (Transform)c;
			if (c is MonoBehaviour && !isAsset) Engine.behaviours.Add((MonoBehaviour)c);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			var found = new List<T>();
			foreach (Component c in components) if (c is T) found.Add((T)(object)c);
			return found.ToArray();
		}

		/// This object and its descendants, depth first, active objects only.
		public T GetComponentInChildren<T>() { return activeInHierarchy ? (T)(object)InChildren(typeof(T)) : default(T); }
		Component InChildren(Type type)
		{
			Component c = GetComponent(type);
			if (c != null) return c;
			foreach (Transform child in t.children)
				if (child.gameObject.activeSelfFlag && (c = child.gameObject.InChildren(type)) != null) return c;
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type)) return type.IsInstanceOfType(t) ? t : ReplaceTransform(type);
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.requiredType) == null) AddComponent(r.requiredType);
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is MonoBehaviour) Engine.Awaken((MonoBehaviour)c);
			return c;
		}

		// A RectTransform takes the Transform's place: same parent, children and position.
		Transform ReplaceTransform(Type type)
		{
			var n = (Transform)Activator.CreateInstance(type, true);
			n.localPosition = t.localPosition;
			n.localRotation = t.localRotation;
			n.parentT = t.parentT;
			if ((object)n.parentT != null) n.parentT.children[n.parentT.children.IndexOf(t)] = n;
			foreach (Transform child in t.children) child.parentT = n;
			n.children.AddRange(t.children);
			n.go = this;
			components[components.IndexOf(t)] = n;
			t.destroyed = true;
			t = n;
			return n;
		}

		// ---- messages ----
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Send(false, methodName, value, options);
		}
		public void SendMessage(string methodName, SendMessageOptions options) { Send(false, methodName, null, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Send(true, methodName, value, options);
		}
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { Send(true, methodName, null, options); }

		// Every script of the object (and its parents, upwards) that has the method: with a value, a method taking
		// one parameter that the value fits; without a value, one taking none.
		void Send(bool upwards, string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			for (GameObject g = this; (object)g != null; g = upwards && (object)g.t.parentT != null ? g.t.parentT.gameObject : null)
			{
				if (g.destroyed || !g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToArray())
				{
					var script = c as MonoBehaviour;
					if ((object)script == null || script.destroyed) continue;
					object[] args;
					var m = Engine.PickReceiver(script.GetType(), methodName, value, out args);
					if (m == null) continue;
					received = true;
					Engine.Invoke(script, m, args);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// ---- look-ups in the live scene ----
		public static GameObject Find(string name)
		{
			// This stub only compares each object's own name, so a name containing '/' never
			// matches here, while Unity reads it as a path through the hierarchy.
			foreach (GameObject go in Engine.live) if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		/// <summary>
		/// An undefined tag gives an empty array in this stub, so FindGameObjectWithTag gives null.
		/// Unity instead throws a UnityException when the tag is not defined in the project's tag
		/// list.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var found = new List<GameObject>();
			foreach (GameObject go in Engine.live) if (!go.destroyed && go.tag == tag && go.activeInHierarchy) found.Add(go);
			return found.ToArray();
		}
	}
}
