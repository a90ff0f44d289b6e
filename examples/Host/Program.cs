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
		Scenes.MenuToLevel1();      // Play, World 1, level 1: level 1 starts with the intro
		Scenes.SkipIntro();         // Skip: Level_1
		Scenes.PlayLevel1ToEnd();   // Jump starts the run; the player runs the course to its end
		Scenes.PrintProgress();
		Scenes.NextLevel();         // Next level: Level_2
		Console.WriteLine("Script exceptions: " + Engine.Exceptions.Count);
		Console.WriteLine("Done.");
	}
}
