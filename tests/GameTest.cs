using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// Each test starts from clean saved data in a folder of its own, loads a scene through the host's builders and
/// drives it with the commands a player types; what the game logs is kept in Log.
public abstract class GameTest : IDisposable
{
	protected readonly List<string> Log = new List<string>();
	readonly string data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Directory.CreateDirectory(data);
		Application.persistentDataPath = data;
		Debug.Output = Log.Add;
		Host.Print = Log.Add;
	}

	protected static void Load(string scene) { Host.Load(scene); }

	protected static void Do(params string[] commands) { foreach (string c in commands) Host.Command(c); }

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	protected static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	protected bool Logged(string text) { return Log.Exists(l => l.Contains(text)); }

	public void Dispose()
	{
		Engine.Reset();
		Directory.Delete(data, true);
	}
}
