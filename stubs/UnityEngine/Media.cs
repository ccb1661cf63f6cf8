// Stand-in for the Unity engine's sound, animation, rendering and immediate-mode GUI: nothing is heard or drawn here,
// so each part records what it was asked (clips played, parameters, states, colours) for the host to show.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1f;
		public bool loop, mute;
		public bool isPlaying { get; private set; }
		/// Names of the clips, in the order they were played.
		public List<string> played = new List<string>();

		public void Play()
		{
			if (clip == null) return;
			played.Add(clip.name);
			isPlaying = true;
		}
		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
		public void PlayOneShot(AudioClip c, float volumeScale) { if (c != null) played.Add(c.name); }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	public class Animator : Behaviour
	{
		static readonly Dictionary<int, string> names = new Dictionary<int, string>();

		public Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public Dictionary<string, float> floats = new Dictionary<string, float>();
		public Dictionary<string, int> ints = new Dictionary<string, int>();
		/// Every trigger set, in order (ResetTrigger takes a trigger out).
		public List<string> triggers = new List<string>();
		/// State names passed to Play, in order.
		public List<string> played = new List<string>();
		public float speed = 1f;

		/// A stable hash of the name (FNV-1a); the int overloads find the same parameters as the names.
		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char c in name) { h ^= c; h *= 16777619; }
			lock (names) names[(int)h] = name;
			return (int)h;
		}
		static string Name(int id) { lock (names) return names.TryGetValue(id, out string n) ? n : "#" + id; }

		public void SetBool(string name, bool v) { bools[name] = v; }
		public void SetBool(int id, bool v) { SetBool(Name(id), v); }
		public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
		public bool GetBool(int id) => GetBool(Name(id));
		public void SetFloat(string name, float v) { floats[name] = v; }
		public void SetFloat(int id, float v) { SetFloat(Name(id), v); }
		public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
		public float GetFloat(int id) => GetFloat(Name(id));
		public void SetInteger(string name, int v) { ints[name] = v; }
		public void SetInteger(int id, int v) { SetInteger(Name(id), v); }
		public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;
		public int GetInteger(int id) => GetInteger(Name(id));
		public void SetTrigger(string name) { triggers.Add(name); }
		public void SetTrigger(int id) { SetTrigger(Name(id)); }
		public void ResetTrigger(string name) { triggers.RemoveAll(t => t == name); }
		public void ResetTrigger(int id) { ResetTrigger(Name(id)); }
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { played.Add(stateName); }
	}

	public class Animation : Behaviour
	{
		/// Clip names passed to Play, in order.
		public List<string> played = new List<string>();
		/// The clip playing, if any; each clip plays for one second of game time.
		public string playing;
		float endTime;

		public bool isPlaying => playing != null && Time.time < endTime;
		public bool Play(string name)
		{
			played.Add(name);
			playing = name;
			endTime = Time.time + 1f;
			return true;
		}
		public void Stop() { playing = null; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat;
		public Material material { get => mat ?? (mat = new Material()); set => mat = value; }
	}

	public class Camera : Behaviour
	{
		/// The first enabled camera tagged MainCamera on an active object.
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
					if (c.enabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}
	}

	public class AudioListener : Behaviour { }
	public class GUILayer : Behaviour { }
	public class GUIElement : Behaviour { }

	public class Sprite : Object { }

	public class GUITexture : GUIElement
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		/// True when the screen point lies inside pixelInset.
		public bool HitTest(Vector3 screenPosition) => pixelInset.Contains(screenPosition);
	}

	public static class GUI
	{
		public static void Box(Rect position, string text) { }

		/// Pressed when this frame's touch (screen y from the bottom) falls inside the rectangle (GUI y from the top).
		public static bool Button(Rect position, string text)
		{
			if (Input.touchCount == 0) return false;
			Vector2 p = Input.GetTouch(0).position;
			return position.Contains(new Vector2(p.x, Screen.height - p.y));
		}
	}
}
