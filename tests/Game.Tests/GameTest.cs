// Base of every test: a fresh engine with empty PlayerPrefs and the host's scenes registered.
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
}
