// The scenes the game loads, composed from the game's own scripts with no art (Unity's part).
using UnityEngine.Hosting;

public static partial class Scenes
{
	public static void RegisterAll()
	{
		Engine.RegisterScene("PreLoading", PreLoading);
		Engine.RegisterScene("Loading", Loading);
		RegisterMenu();
		RegisterIntroAndEnd();
		RegisterLevels();
	}

	static partial void RegisterMenu();
	static partial void RegisterIntroAndEnd();
	static partial void RegisterLevels();
}
