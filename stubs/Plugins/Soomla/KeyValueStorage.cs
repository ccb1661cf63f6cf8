// Stand-in for Soomla's key-value storage: string values kept in the file "soomla.txt" under
// Application.persistentDataPath, one escaped key=value a line, read once per folder and written on every change.
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace Soomla
{
	public static class KeyValueStorage
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "soomla.txt"); } }

		/// <summary>The stored value, or null for a key never set.</summary>
		public static string GetValue(string key)
		{
			string val;
			return Read().TryGetValue(key, out val) ? val : null;
		}

		public static void SetValue(string key, string val)
		{
			Dictionary<string, string> all = Read();
			all[key] = val ?? "";
			Write(all);
		}

		public static void DeleteKeyValue(string key)
		{
			Dictionary<string, string> all = Read();
			if (all.Remove(key)) Write(all);
		}

		static Dictionary<string, string> Read()
		{
			if (values != null && loadedFrom == FilePath) return values;
			loadedFrom = FilePath;
			values = new Dictionary<string, string>();
			if (!File.Exists(loadedFrom)) return values;
			foreach (string line in File.ReadAllLines(loadedFrom))
			{
				int eq = line.IndexOf('=');
				if (eq >= 0) values[Unescape(line.Substring(0, eq))] = Unescape(line.Substring(eq + 1));
			}
			return values;
		}

		static void Write(Dictionary<string, string> all)
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in all) lines.Add(Escape(kv.Key) + "=" + Escape(kv.Value));
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, lines);
		}

		// Backslash, line breaks and '=' are written as \\, \n, \r and \e so that every entry is one line split at its first '='.
		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("=", "\\e");
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c == 'e' ? '=' : c);
			}
			return sb.ToString();
		}
	}
}
