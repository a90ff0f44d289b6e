// Stand-in for Unity's Resources and TextAsset: Load(path) reads Resources/<path>.* next to the game's
// assembly: .xml/.txt give a TextAsset, .wav an AudioClip (its length read from the file), .prefab an empty prefab, .mat a Material.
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
				if (ext == ".wav") o = new AudioClip { length = WavSeconds(File.ReadAllBytes(file)) };
				else if (ext == ".prefab") o = Engine.MakePrefab(name);
				else if (ext == ".mat") o = new Material();
				else o = new TextAsset { content = File.ReadAllText(file) };
				o.name = name;
				return cache[path] = o;
			}
			return null;
		}

		// A PCM .wav file's length in seconds: its data chunk's size over the header's byte rate (0 for an empty file).
		static float WavSeconds(byte[] b)
		{
			if (b.Length < 44 || BitConverter.ToInt32(b, 28) <= 0) return 0f;
			for (int i = 12; i + 8 <= b.Length; i += 8 + BitConverter.ToInt32(b, i + 4))
				if (b[i] == 'd' && b[i + 1] == 'a' && b[i + 2] == 't' && b[i + 3] == 'a') return BitConverter.ToInt32(b, i + 4) / (float)BitConverter.ToInt32(b, 28);
			return 0f;
		}
	}
}
