// Stand-in for Unity's Resources and TextAsset: Load(path) reads Resources/<path>.* next to the game's
// assembly: .xml/.txt give a TextAsset, .wav an AudioClip, .prefab an empty prefab, .mat a Material.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal string content = "";
		public string text { get { return content; } }
	}

	public sealed class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object o;
			if (cache.TryGetValue(path, out o)) return o;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			foreach (string ext in new[] { ".xml", ".txt", ".wav", ".prefab", ".mat" })
			{
				string file = Path.Combine(dir, path + ext);
				if (!File.Exists(file)) continue;
				string name = Path.GetFileNameWithoutExtension(file);
				if (ext == ".wav") o = new AudioClip();
				else if (ext == ".prefab") o = Engine.MakePrefab(name);
				else if (ext == ".mat") o = new Material();
				else o = new TextAsset { content = File.ReadAllText(file) };
				o.name = name;
				return cache[path] = o;
			}
			return null;
		}
	}
}
