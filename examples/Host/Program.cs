// The start: Unity's part. Composes the scenes, runs the frame loop from PreLoading and gives the
// scripted input of one play: into the main menu, through the menu into Level_1, to its end.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Hosting;

public static class Program
{
	public static void Main(string[] args)
	{
		Engine.PrefsFile = Path.Combine(Environment.CurrentDirectory, "host.prefs");
		Engine.Reset();
		Engine.Quiet = true;
		Scenes.RegisterAll();
		Engine.SceneLoaded += name => Console.WriteLine("[scene] loaded " + name);
		Engine.LoadScene("PreLoading");
		if (!Engine.RunUntil(() => Application.loadedLevelName == "MainMenu", 10f))
		{
			Console.WriteLine("MainMenu did not load");
			Environment.Exit(1);
		}
		Engine.Run(3f);
		Console.WriteLine("Language: " + PlayerPrefs.GetString("Language", ""));
		Console.WriteLine("Done.");
	}
}
