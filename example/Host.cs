/*
 * Turns typed lines into engine input for a loaded scene. Load resets the engine and plug-in
 * state, builds the named scene and steps one frame. Command splits a line into words. "wait" and
 * "show" act at once; any other verb is parsed into an action that is hooked onto
 * Engine.FrameStarted for exactly one Engine.Step, so it runs inside that frame. Some parsers
 * (Key, Touch, Stick, Room, Join) change state while parsing and return null or a follow-up
 * action. Errors travel as HostError and are printed through Print. Show reads objects, components
 * and members by reflection and renders them with Format.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Plays the engine's part: loads a scene, runs its frames and carries out what the player types.
public static class Host
{
	/// <summary>
	/// The sink for results and errors; Program swaps it for one that flushes its held log lines
	/// before printing.
	/// </summary>
	public static Action<string> Print = Console.WriteLine;

	/// <summary>
	/// The assembly of the game scripts, found through Save; ScriptType searches it, and
	/// IsGameScript, CopyFields, Show and Format use it to tell game types from engine types.
	/// </summary>
	static readonly Assembly game = typeof(Save).Assembly;
	/// <summary>
	/// Bumped by each Variant, so two spawns with the same prefab and scripts still get distinct
	/// names (#1, #2).
	/// </summary>
	static int variants;

	public static void Load(string scene)
	{
		// RegisterAll returns early after its first call, so loading again does not register
		// scenes twice; the resets run before LoadNow so the new scene starts from them.
		Scenes.RegisterAll();
		Engine.Reset();
		PhotonNetwork.Reset();
		UltimateJoystick.Reset();
		Soomla.Store.StoreEvents.Reset();
		AdColony.Reset();
		Engine.LoadNow(scene);
		Engine.Step();
	}

	public static void Command(string line)
	{
		// A null separator splits on whitespace and RemoveEmptyEntries drops the empty pieces, so
		// "  tap   Play " gives ["tap", "Play"]; a blank line returns without stepping a frame.
		var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string verb = words[0].ToLowerInvariant();
		// Neither verb needs a frame of its own: wait runs the engine for Num(words, 1) seconds,
		// and show only prints.
		if (verb == "wait" || verb == "show")
		{
			try
			{
				if (verb == "wait") Engine.Run(Num(words, 1));
				else Show(words.Skip(1).ToArray());
			}
			catch (HostError e) { Print("Error: " + e.Message); }
			return;
		}
		Action act = null;
		// When parsing fails, act stays null but the frame below is still stepped, so a mistyped
		// command still advances the game one frame.
		try { act = Parse(words); }
		catch (HostError e) { Print("Error: " + e.Message); }
		// What the player did reaches the scripts inside the frame, after that frame's input is set, as the
		// engine's event system delivers it.
		Action deliver = () =>
		{
			// A HostError from the action is printed; any other exception is logged as a script
			// error would be, and the session carries on.
			try { if (act != null) act(); }
			catch (HostError e) { Print("Error: " + e.Message); }
			catch (Exception e) { Debug.LogException(e); }
		};
		// The handler is added for this one Step only; the finally removes it even if Step throws,
		// so the action can never run in a later frame.
		Engine.FrameStarted += deliver;
		try { Engine.Step(); }
		finally { Engine.FrameStarted -= deliver; }
	}

	static Action Parse(string[] words)
	{
		var args = words.Skip(1).ToArray();
		// Each parser gets only the words after the verb; Touch calls back into Parse for a
		// trailing command.
		switch (words[0].ToLowerInvariant())
		{
			case "send": return Send(args);
			case "tap": return Pointer(args, true, true);
			case "hold": return Pointer(args, true, false);
			case "release": return Pointer(args, false, true);
			case "key": return Key(args);
			case "touch": return Touch(args);
			case "stick": return Stick(args);
			case "enter": return Enter(args);
			case "spawn": return Spawn(args);
			case "room": return Room(args);
			case "join": return Join(args);
			default: throw new HostError("unknown command " + words[0]);
		}
	}

	class HostError : Exception
	{
		public HostError(string message) : base(message) { }
	}

	static float Num(string[] args, int i)
	{
		float f;
		// An index outside args and unparsable text both fail: "wait" alone gives "a number is
		// needed", "wait abc" gives "a number is needed, not abc". Parsing uses the invariant
		// culture, so "0.5" is read the same everywhere.
		if (i < 0 || i >= args.Length || !float.TryParse(args[i], NumberStyles.Float, CultureInfo.InvariantCulture, out f))
			throw new HostError("a number is needed" + (i >= 0 && i < args.Length ? ", not " + args[i] : ""));
		return f;
	}

	// Names may hold spaces ("Main Camera"): the longest run of leading words naming an active object wins.
	static GameObject Named(string[] args, int from, out int next)
	{
		// Longest first: for ["Main", "Camera", "Fire"] from 0 it tries "Main Camera Fire", then
		// "Main Camera", which sets next to 2.
		for (int n = args.Length - from; n > 0; n--)
		{
			var go = GameObject.Find(string.Join(" ", args, from, n));
			if (go != null) { next = from + n; return go; }
		}
		throw new HostError("no active object " + (from < args.Length ? "named " + string.Join(" ", args.Skip(from)) : "given"));
	}

	static object Value(string text)
	{
		int i;
		float f;
		// int is tried before float, so "3" arrives as an int, "2.5" as a float and anything else
		// as the text itself.
		if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
		if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
		return text;
	}

	static Action Send(string[] args)
	{
		int next;
		var go = Named(args, 0, out next);
		if (next >= args.Length) throw new HostError("send needs a method name");
		string method = args[next];
		// With no words after the method the message carries no argument; otherwise the rest is
		// joined, so "send NameField Type Bob Smith" sends "Bob Smith".
		if (next + 1 == args.Length) return () => go.SendMessage(method);
		object value = Value(string.Join(" ", args.Skip(next + 1)));
		return () => go.SendMessage(method, value);
	}

	/// <summary>
	/// tap sends down and up, hold only down, release only up; the object is looked up now, while
	/// the action runs in the frame.
	/// </summary>
	static Action Pointer(string[] args, bool down, bool up)
	{
		int next;
		var go = Named(args, 0, out next);
		return () =>
		{
			var data = new PointerEventData(null);
			foreach (var c in go.GetComponents<Component>())
			{
				// Every component implementing a handler gets the event with an empty
				// PointerEventData, each taking down before up.
				if (down && c is IPointerDownHandler) ((IPointerDownHandler)c).OnPointerDown(data);
				if (up && c is IPointerUpHandler) ((IPointerUpHandler)c).OnPointerUp(data);
			}
			var button = go.GetComponent<Button>();
			// Only a full tap clicks, and only on an enabled, interactable Button; a hold followed
			// later by a release never fires onClick.
			if (down && up && button != null && button.interactable && button.enabled) button.onClick.Invoke();
		};
	}

	static Action Key(string[] args)
	{
		KeyCode key;
		// Matching ignores case, so "space" finds KeyCode.Space. The key is set during parsing,
		// before Step, and no action is returned.
		if (args.Length == 0 || !Enum.TryParse(args[0], true, out key)) throw new HostError("no key named " + string.Join(" ", args));
		Input.SetKeyDown(key);
		return null;
	}

	// touch <x> <y> [command]: a touch at that screen point; a command after it (the UI event the touch raises)
	// reaches the scripts in the same frame, while the touch is down.
	static Action Touch(string[] args)
	{
		var point = new Vector2(Num(args, 0), Num(args, 1));
		// The trailing command is parsed before SetTouch, so a bad coordinate or a failing command
		// leaves no touch set.
		var then = args.Length > 2 ? Parse(args.Skip(2).ToArray()) : null;
		Input.SetTouch(point);
		return then;
	}

	static Action Stick(string[] args)
	{
		if (args.Length < 3) throw new HostError("stick needs a joystick name and x y");
		// The joystick name is every word but the last two: "stick Move Pad 0.5 -1" moves "Move
		// Pad" to (0.5, -1).
		string name = string.Join(" ", args, 0, args.Length - 2);
		UltimateJoystick.SetPosition(name, new Vector2(Num(args, args.Length - 2), Num(args, args.Length - 1)));
		return null;
	}

	static Action Enter(string[] args)
	{
		// Both names may hold spaces: take the first split where both name active objects.
		for (int n = 1; n < args.Length; n++)
		{
			// Splits are tried with the shortest trigger name first: for ["Page1", "Player"], n =
			// 1 gives Page1 as the trigger and Player as the other.
			var trigger = GameObject.Find(string.Join(" ", args, 0, n));
			var other = GameObject.Find(string.Join(" ", args, n, args.Length - n));
			if (trigger == null || other == null) continue;
			var col = other.GetComponent<Collider>();
			if (col == null) throw new HostError(other.name + " has no collider");
			// Physics reaches OnTriggerEnter whether a script takes the collider or not.
			return () =>
			{
				// DontRequireReceiver lets both calls pass silently when no script on the trigger
				// has either form of the method.
				trigger.SendMessage("OnTriggerEnter", col, SendMessageOptions.DontRequireReceiver);
				trigger.SendMessage("OnTriggerEnter", SendMessageOptions.DontRequireReceiver);
			};
		}
		throw new HostError("enter needs two active objects: " + string.Join(" ", args));
	}

	static Action Spawn(string[] args)
	{
		// <prefab words> <x> <y> <z> [Script...]
		int at = -1;
		// Scanning starts at index 1 so the prefab keeps at least one word, and the first three
		// numbers in a row win: "Player 1 2 3 Mover" gives prefab Player at (1, 2, 3) with script
		// Mover, while "Cube 2 1 2 3" reads (2, 1, 2) and then fails on "3" as a script name.
		for (int i = 1; i + 2 < args.Length && at < 0; i++)
			if (IsNum(args[i]) && IsNum(args[i + 1]) && IsNum(args[i + 2])) at = i;
		if (at < 0) throw new HostError("spawn needs a prefab name and x y z");
		string prefab = string.Join(" ", args, 0, at);
		// Unknown prefabs and scripts are rejected while parsing, so nothing is spawned when any
		// word is wrong.
		if (Resources.Load<GameObject>(prefab) == null) throw new HostError("no prefab named " + prefab);
		var pos = new Vector3(Num(args, at), Num(args, at + 1), Num(args, at + 2));
		var scripts = args.Skip(at + 3).Select(ScriptType).ToArray();
		if (scripts.Length > 0) prefab = Variant(prefab, scripts);
		return () => PhotonNetwork.Instantiate(prefab, pos, Quaternion.identity, 0);
	}

	static bool IsNum(string s)
	{
		float f;
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
	}

	static Type ScriptType(string name)
	{
		// Only the simple name is compared; if two MonoBehaviours share it, the first one GetTypes
		// returns is used.
		var t = game.GetTypes().FirstOrDefault(x => x.Name == name && typeof(MonoBehaviour).IsAssignableFrom(x));
		if (t == null) throw new HostError("no script named " + name);
		return t;
	}

	static bool IsGameScript(Component c)
	{
		var t = c.GetType();
		if (t.Assembly != game || !(c is MonoBehaviour)) return false;
		// The plug-in stand-ins compile into the same assembly: Photon's view, the joystick, the image effects.
		return !(c is PhotonView) && !(c is UltimateJoystick) && (t.Namespace == null || !t.Namespace.StartsWith("UnityStandardAssets"));
	}

	// A prefab variant: a copy of the prefab whose own game scripts are the named ones. Named scripts the prefab
	// already has stay with their settings; the new ones take the settings of same-named fields of those they replace.
	static string Variant(string prefab, Type[] scripts)
	{
		// For example "Player Mover Health #1"; the builder below makes the copy, so nothing is
		// copied now.
		string name = prefab + " " + string.Join(" ", scripts.Select(s => s.Name)) + " #" + (++variants);
		var original = Resources.Load<GameObject>(prefab);
		Resources.Register(name, () =>
		{
			var copy = (GameObject)Object.Instantiate(original);
			// The copy takes the prefab's name, not the variant's.
			copy.name = prefab;
			// The game scripts are listed before any is added, so the new ones are never removed
			// and only the old ones serve as sources.
			var old = copy.GetComponents<Component>().Where(IsGameScript).ToList();
			foreach (var t in scripts)
			{
				if (old.Any(c => c.GetType() == t)) continue;
				var added = copy.AddComponent(t);
				// Every old script is copied from in turn, so when two define the same field the
				// later one's value wins.
				foreach (var o in old) CopyFields(o, added);
			}
			// Destroying comes after all copying, so the replaced scripts' values are read first.
			foreach (var o in old)
				if (!scripts.Contains(o.GetType())) Object.DestroyImmediate(o);
			Scenes.FitFighter(copy);
			return copy;
		});
		return name;
	}

	static void CopyFields(Component from, Component to)
	{
		// Only fields declared in the game's own types are set, so engine base fields are left
		// alone; a source with no same-named field, an unassignable type or a null value leaves
		// the new script's own value.
		foreach (var f in to.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			if (f.DeclaringType.Assembly != game) continue;
			var src = from.GetType().GetField(f.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (src == null || !f.FieldType.IsAssignableFrom(src.FieldType)) continue;
			var v = src.GetValue(from);
			if (v != null) f.SetValue(to, v);
		}
	}

	static Action Room(string[] args)
	{
		if (args.Length < 3) throw new HostError("room needs a name, a property and a scene");
		// As the game's own rooms carry their map: {"map1", 1}.
		var props = new ExitGames.Client.Photon.Hashtable { { args[1], 1 } };
		PhotonNetwork.AddOtherRoom(args[0], props, args[2]);
		return null;
	}

	static Action Join(string[] args)
	{
		if (args.Length == 0) throw new HostError("join needs a player's name");
		if (PhotonNetwork.room == null) throw new HostError("join needs a room to join: you are in none");
		// A false from AddPlayer is reported as a full room.
		if (!PhotonNetwork.AddPlayer(string.Join(" ", args))) throw new HostError("the room " + PhotonNetwork.room.name + " is full");
		return null;
	}

	// ---- show ----

	static void Show(string[] args)
	{
		if (args.Length == 0)
		{
			// With no name, each active object is listed, parents before their children.
			foreach (var go in Live().Where(g => g.activeInHierarchy)) Print(go.name);
			return;
		}
		string name = string.Join(" ", args);
		// Find sees active objects only; the fallback finds an inactive one by its exact name.
		var found = GameObject.Find(name) ?? Live().FirstOrDefault(g => g.name == name);
		if (found == null) { Print("Error: no object named " + name); return; }
		var t = found.transform;
		// "(parent inactive)" marks an object that is active itself but hidden by an inactive
		// ancestor.
		Print(found.name + ": " + (found.activeSelf ? "active" : "inactive") + (found.activeSelf && !found.activeInHierarchy ? " (parent inactive)" : "")
			+ ", tag " + found.tag + (t.parent != null ? ", parent " + t.parent.name : "") + ", position " + Format(t.position) + ", rotation " + Format(t.rotation.eulerAngles));
		foreach (var c in found.GetComponents<Component>())
		{
			if (c is Transform) continue;
			var sb = new StringBuilder("  " + c.GetType().Name);
			if (c is Behaviour && !((Behaviour)c).enabled) sb.Append(" (disabled)");
			var parts = Members(c, BindingFlags.Instance).ToList();
			// Static fields are listed only for the game's own types, each prefixed "static".
			if (c.GetType().Assembly == game)
				parts.AddRange(Members(null, BindingFlags.Static, c.GetType()).Select(p => "static " + p));
			if (parts.Count > 0) sb.Append(": ").Append(string.Join(", ", parts));
			Print(sb.ToString());
		}
		if (t.childCount > 0)
			Print("  children: " + string.Join(", ", Enumerable.Range(0, t.childCount).Select(i => Child(t.GetChild(i)))));
	}

	// A child's name, and the label it shows: its own text, or that of its one child (a plate with its label).
	static string Child(Transform c)
	{
		var label = c.GetComponent<Text>() ?? (c.childCount == 1 ? c.GetChild(0).GetComponent<Text>() : null);
		return c.name + (label != null ? " " + Format(label.text) : "");
	}

	// Every live object, active or not, parents before their children.
	static IEnumerable<GameObject> Live()
	{
		var roots = new List<GameObject>();
		// Each transform is walked up to its root; roots are kept once each, in the order first
		// met, and then each root's tree is yielded depth first.
		foreach (var tr in Object.FindObjectsOfType<Transform>())
		{
			var r = tr;
			while (r.parent != null) r = r.parent;
			if (!roots.Contains(r.gameObject)) roots.Add(r.gameObject);
		}
		foreach (var r in roots)
			foreach (var go in Tree(r.transform)) yield return go;
	}

	static IEnumerable<GameObject> Tree(Transform t)
	{
		yield return t.gameObject;
		for (int i = 0; i < t.childCount; i++)
			foreach (var go in Tree(t.GetChild(i))) yield return go;
	}

	/// <summary>
	/// Members stops climbing the type chain at these, so only members of the game's own types are
	/// listed.
	/// </summary>
	static readonly HashSet<Type> bases = new HashSet<Type>
	{
		typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Photon.MonoBehaviour), typeof(object)
	};

	static IEnumerable<string> Members(object target, BindingFlags kind, Type type = null)
	{
		// DeclaredOnly with the walk up BaseType lists each member once, from its declaring type,
		// most derived type first.
		var flags = kind | BindingFlags.Public | BindingFlags.DeclaredOnly;
		for (var t = type ?? target.GetType(); t != null && !bases.Contains(t); t = t.BaseType)
		{
			foreach (var f in t.GetFields(flags))
			{
				// Constants and event or delegate fields are skipped.
				if (f.IsLiteral || IsEvent(f.FieldType)) continue;
				yield return f.Name + "=" + Format(f.GetValue(target));
			}
			if (kind == BindingFlags.Static) continue;
			foreach (var p in t.GetProperties(flags))
			{
				// Indexers, non-public getters and events are skipped, as are component references
				// and gameObject; a getter that throws is left out.
				if (!p.CanRead || p.GetIndexParameters().Length > 0 || p.GetMethod == null || !p.GetMethod.IsPublic || IsEvent(p.PropertyType)) continue;
				if (typeof(Component).IsAssignableFrom(p.PropertyType) || p.PropertyType == typeof(GameObject) && p.Name == "gameObject") continue;
				object v;
				try { v = p.GetValue(target); }
				catch { continue; }
				yield return p.Name + "=" + Format(v);
			}
		}
	}

	static bool IsEvent(Type t)
	{
		// UnityEvent types (namespace UnityEngine.Events) and delegates both count, found anywhere
		// up the base chain.
		for (; t != null; t = t.BaseType)
			if (t.Namespace == "UnityEngine.Events" || typeof(Delegate).IsAssignableFrom(t)) return true;
		return false;
	}

	static string Format(object v, int depth = 0)
	{
		// Material comes before Object so it prints its colour rather than its name; the Object
		// case comes before the null check because a destroyed Object compares equal to null.
		if (v is Material) return "material " + Format(((Material)v).color);
		if (v is Object) return (Object)v == null ? "null" : ((Object)v).name;
		if (v == null) return "null";
		// Strings are caught before IEnumerable so they are not listed as characters; newlines
		// show as \n.
		if (v is string) return "\"" + ((string)v).Replace("\n", "\\n") + "\"";
		// "0.###" keeps up to three decimals: 1.23456 gives "1.235", 2 gives "2".
		if (v is float) return ((float)v).ToString("0.###", CultureInfo.InvariantCulture);
		if (v is Vector3) { var a = (Vector3)v; return "(" + Format(a.x) + ", " + Format(a.y) + ", " + Format(a.z) + ")"; }
		if (v is Vector2) { var a = (Vector2)v; return "(" + Format(a.x) + ", " + Format(a.y) + ")"; }
		if (v is Color) { var c = (Color)v; return "rgba(" + Format(c.r) + ", " + Format(c.g) + ", " + Format(c.b) + ", " + Format(c.a) + ")"; }
		if (v is IDictionary)
		{
			var d = (IDictionary)v;
			var items = new List<string>();
			foreach (DictionaryEntry e in d) items.Add(Format(e.Key, depth + 1) + ": " + Format(e.Value, depth + 1));
			return "{" + string.Join(", ", items) + "}";
		}
		if (v is IEnumerable)
		{
			var items = ((IEnumerable)v).Cast<object>().Select(x => Format(x, depth + 1)).ToList();
			return "[" + string.Join(", ", items) + "]";
		}
		if (v is IFormattable) return ((IFormattable)v).ToString(null, CultureInfo.InvariantCulture);
		// A plain object of the game's (a zone, a stat): its public fields.
		if (v.GetType().Assembly == game && depth < 3)
			return "{" + string.Join(", ", v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
				.Select(f => f.Name + "=" + Format(f.GetValue(v), depth + 1))) + "}";
		return v.ToString();
	}
}
