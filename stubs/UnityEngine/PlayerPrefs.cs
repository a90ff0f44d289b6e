// Stand-in for Unity's PlayerPrefs: ints and strings by key, written to Engine.PrefsFile (one
// "type<TAB>key<TAB>value" line each) whenever they change, read back by Engine.Reset.
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public sealed class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static string GetString(string key, string defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		/// <summary>
		/// Every set rewrites the whole file at once, while Unity keeps changes in memory and
		/// writes them on Save or when the application quits.
		/// </summary>
		public static void SetInt(string key, int value) { prefs[key] = value; Save(); }
		public static void SetString(string key, string value) { prefs[key] = value ?? ""; Save(); }
		public static void DeleteAll() { prefs.Clear(); Save(); }

		public static void Save()
		{
			if (Engine.PrefsFile == null) return;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> p in prefs)
				sb.Append(p.Value is int ? "i" : "s").Append('\t').Append(Escape(p.Key)).Append('\t').Append(Escape(p.Value.ToString())).Append('\n');
			File.WriteAllText(Engine.PrefsFile, sb.ToString());
		}

		internal static void Load()
		{
			prefs.Clear();
			if (Engine.PrefsFile == null || !File.Exists(Engine.PrefsFile)) return;
			foreach (string line in File.ReadAllLines(Engine.PrefsFile))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				if (p[0] == "i") prefs[Unescape(p[1])] = int.Parse(p[2]);
				else prefs[Unescape(p[1])] = Unescape(p[2]);
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
	}
}
