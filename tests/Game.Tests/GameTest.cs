// Base of every test: a fresh engine with empty PlayerPrefs and the host's scenes registered.
using System.Linq;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	protected GameTest()
	{
		Engine.PrefsFile = null;
		Engine.Quiet = true;
		Engine.Reset();
		Scenes.RegisterAll();
	}

	protected static UIPanel Panel(string name) { return GameObject.Find(name).GetComponent<UIPanel>(); }

	// Loads the main menu and lets its panels come in.
	protected static void Load()
	{
		Engine.LoadScene("MainMenu");
		Engine.Run(0.2f);
	}

	// Taps the named controls in turn, a tenth of a second apart.
	protected static void Tap(params string[] names)
	{
		foreach (string name in names)
		{
			Kit.Tap(GameObject.Find(name));
			Engine.Run(0.1f);
		}
	}

	// How many times the analytics event was sent.
	protected static int Events(string name) { return GA_Design.Events.Count(e => e.name == name); }
}
