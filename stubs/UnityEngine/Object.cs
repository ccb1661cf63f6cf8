// Stand-in for the Unity engine: the base Object (name, identity, a destroyed object equal to null),
// Instantiate (cloning a whole hierarchy), Destroy, DontDestroyOnLoad and the scene-wide look-ups.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// A plain Object is copied field by field here, so the copy's reference fields point at the
	/// same objects as the original's. Unity's Instantiate copies its serialized data instead.
	/// </summary>
	public class Object
	{
		static int nextId;
		int id = ++nextId;
		internal string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object other) { return ReferenceEquals(this, other) || other == null && destroyed; }
		public override int GetHashCode() { return id; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		// ---- destroying ----
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Engine.ScheduleDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component) go = ((Component)target).gameObject;
			if ((object)go == null) return;
			Transform t = go.transform;
			while ((object)t.parentT != null) t = t.parentT;
			t.gameObject.kept = true;
		}

		// ---- look-ups over the live scene (active objects, never prefabs) ----
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in Engine.live)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
		public static Object FindObjectOfType(Type type) { Object[] all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		// ---- Instantiate ----
		public static Object Instantiate(Object original) { return Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null); }

		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject;
			if ((object)source == null && original is Component) source = ((Component)original).gameObject;
			if ((object)source == null)
			{
				var copy = (Object)original.MemberwiseClone();
				copy.id = ++nextId;
				copy.objectName = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var cloned = new List<Component>();
			GameObject root = CloneTree(source, null, map, cloned);
			root.objectName = source.name + "(Clone)";
			foreach (Component c in cloned) RemapFields(c, ScriptFields(c.GetType()), map);
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			Engine.Activate(root);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map, List<Component> cloned)
		{
			var go = new GameObject(source.name, false);
			go.tag = source.tag;
			go.activeSelfFlag = source.activeSelfFlag;
			map[source] = go;
			foreach (Component c in source.components)
			{
				// Every field is carried over here, including private fields that are not
				// serialized, and reference fields are remapped afterwards. Unity's Instantiate
				// copies only serialized fields and leaves the others at their initial values.
				var copy = (Component)c.MemberwiseClone();
				copy.id = ++nextId;
				copy.destroyed = false;
				copy.ResetForClone();
				go.Attach(copy);
				map[c] = copy;
				cloned.Add(copy);
			}
			Transform t = go.transform;
			t.parentT = parent;
			if ((object)parent != null) parent.children.Add(t);
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, t, map, cloned);
			return go;
		}

		// Fields declared by the scripts (and the other stand-ins), not by the engine's own classes.
		static readonly HashSet<Type> engineTypes = new HashSet<Type> {
			typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(GameObject) };
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		static FieldInfo[] ScriptFields(Type type) { return Fields(type, true); }

		static FieldInfo[] Fields(Type type, bool stopAtEngine)
		{
			FieldInfo[] fields;
			if (!stopAtEngine || !fieldCache.TryGetValue(type, out fields))
			{
				var list = new List<FieldInfo>();
				for (Type k = type; k != null && k != typeof(object) && !(stopAtEngine && engineTypes.Contains(k)); k = k.BaseType)
					list.AddRange(k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
				fields = list.ToArray();
				if (stopAtEngine) fieldCache[type] = fields;
			}
			return fields;
		}

		static void RemapFields(object target, FieldInfo[] fields, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in fields)
			{
				if (f.FieldType.IsValueType) continue;
				object value = f.GetValue(target);
				object copy = Remap(value, map);
				if (!ReferenceEquals(copy, value)) f.SetValue(target, copy);
			}
		}

		// A reference into the source hierarchy becomes the clone's; arrays, lists, dictionaries and plain
		// serializable objects are copied (their contents remapped); anything else is shared.
		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value is Delegate || value is MemberInfo) return value;
			Type t = value.GetType();
			if (t.IsValueType) return value;
			object copy;
			if (map.TryGetValue(value, out copy)) return copy;
			if (value is Object) return value;
			if (value is Array)
			{
				var array = (Array)value;
				var arrayCopy = (Array)array.Clone();
				map[value] = arrayCopy;
				if (array.Rank == 1 && !t.GetElementType().IsValueType)
					for (int i = 0; i < array.Length; i++) arrayCopy.SetValue(Remap(array.GetValue(i), map), i);
				return arrayCopy;
			}
			bool canCreate = t.GetConstructor(Type.EmptyTypes) != null;
			if (value is IList && canCreate)
			{
				var list = (IList)Activator.CreateInstance(t);
				map[value] = list;
				foreach (object item in (IList)value) list.Add(Remap(item, map));
				return list;
			}
			if (value is IDictionary && canCreate)
			{
				var dict = (IDictionary)Activator.CreateInstance(t);
				map[value] = dict;
				foreach (DictionaryEntry e in (IDictionary)value) dict[Remap(e.Key, map)] = Remap(e.Value, map);
				return dict;
			}
			string assembly = t.Assembly.GetName().Name;
			bool library = t.Assembly == typeof(object).Assembly || assembly.StartsWith("System") || assembly.StartsWith("Microsoft");
			if (!library && (t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == typeof(Object).Assembly))
			{
				copy = cloneMethod.Invoke(value, null);
				map[value] = copy;
				RemapFields(copy, Fields(t, false), map);
				return copy;
			}
			return value;
		}

		static readonly MethodInfo cloneMethod = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
	}
}
