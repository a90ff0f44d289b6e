// PreLoading and Loading: the first two scenes of a start.
using UnityEngine;

public static partial class Scenes
{
	static void PreLoading()
	{
		// Kit.Camera written out in full: a MainCamera-tagged object with a Camera, which Unity's
		// Camera.main returns.
		Kit.Tagged("Main Camera", "MainCamera", null).AddComponent<Camera>();
		Kit.Obj("PreLoading", null, typeof(PreLoading));
		Kit.Obj("PreLoadManagers", null, typeof(PreLoadDontDestroyOnLoad), typeof(AdInitManager), typeof(PlayGameServicesManager));
	}

	static void Loading()
	{
		Kit.Camera("Main Camera", "MainCamera", null);
		Kit.Camera("Wipe Camera", "WipeCamera", null);
		Kit.Obj("LoadingManager", null, typeof(LoadingManager), typeof(LoadingTextFirstLoad), typeof(LoadingGameCenterManager));
		Kit.Obj("LoadingShowAdManager", null, typeof(DontDestroyOnLoad), typeof(LoadingShowAdManager));
		// ScreenWipe is added before WipeManagerLoading, so it is already on the object when that
		// script is added.
		Kit.Obj("WipeManager", null, typeof(ScreenWipe), typeof(WipeManagerLoading));
	}
}
