using System;
using System.Collections.Generic;
using UnityEngine;

// dotnet run --project example -- <scene>: builds the scene, runs a second of it, then takes commands from standard input.
static class Program
{
	// A line that comes again frame after frame is held and printed once with its count when it stops.
	class Run { public string Line; public int Count; public int LastFrame; }

	static readonly List<Run> runs = new List<Run>();
	static readonly Dictionary<string, Run> byLine = new Dictionary<string, Run>();
	static int frame;

	static void Log(string line)
	{
		Run r;
		if (byLine.TryGetValue(line, out r)) { r.Count++; r.LastFrame = frame; return; }
		r = new Run { Line = line, Count = 1, LastFrame = frame };
		byLine[line] = r;
		runs.Add(r);
	}

	static void NextFrame()
	{
		frame++;
		Emit(r => r.LastFrame < frame - 1);
	}

	static void Emit(Predicate<Run> done)
	{
		foreach (var r in runs.FindAll(done))
		{
			Console.WriteLine(r.Count == 1 ? r.Line : r.Line + " (x" + r.Count + ")");
			byLine.Remove(r.Line);
		}
		runs.RemoveAll(done);
	}

	static void Flush() { Emit(r => true); }

	static int Main(string[] args)
	{
		if (args.Length == 0)
		{
			Console.Error.WriteLine("usage: dotnet run --project example -- <scene>");
			return 2;
		}
		Debug.Output = Log;
		Engine.FrameStarted += NextFrame;
		Host.Print = s => { Flush(); Console.WriteLine(s); };
		Host.Load(string.Join(" ", args));
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "")
		{
			Flush();
			return 1;
		}
		Engine.Run(1f);
		string line;
		while ((line = Console.ReadLine()) != null)
			Host.Command(line);
		Flush();
		return 0;
	}
}
