// Intro and TheEnd: the story before Level_1 and the scene after Level_40. Their animation clips are art and
// are not here; StoryClip plays each clip's event timeline, calling the event methods by name as Unity's
// Animation calls the methods its clip names on the scripts of its object.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Hosting;

public static partial class Scenes
{
	// The intro clip: the four subtitles 5 s apart, then the end of the story.
	public static readonly float[] IntroTimes = { 1f, 6f, 11f, 16f, 21f };
	public static readonly string[] IntroEvents = { "SendFirstEvent", "SendSecondtEvent", "SendThirdtEvent", "SendFourthtEvent", "LoadFirstLevel" };
	// The end clip: the cage breaks, the panel comes in, the menu is loaded.
	public static readonly float[] TheEndTimes = { 2f, 4f, 10f };
	public static readonly string[] TheEndEvents = { "DestroyFX", "BringInBack", "LoadMainMenu" };

	static partial void RegisterIntroAndEnd()
	{
		Engine.RegisterScene("Intro", Intro);
		Engine.RegisterScene("TheEnd", TheEnd);
	}

	// From a loaded Intro: a moment in, taps Skip and runs until Level_1 is loaded.
	public static void SkipIntro()
	{
		Engine.Run(2f);   // the Skip button takes input once the scene's wipe has opened
		Kit.Tap(GameObject.Find("SkipButton"));
		Engine.RunUntil(() => Application.loadedLevelName == "Level_1", 5f);
	}

	static void Intro()
	{
		StoryCameras();
		GameObject story = Kit.Obj("IntroStory", null, typeof(Animation), typeof(IntroAnimationEvents));
		StoryClipOn(story, IntroTimes, IntroEvents);
		// The analytics hear Skip before IntroManager does, which ends the story on it.
		Kit.Obj("GA_CustomEvents", null, typeof(Intro_GA_CustomEvents));
		Kit.Obj("IntroManager", null, typeof(IntroManager));
		Kit.Obj("IntroAudio", null, typeof(IntroAudioManager)).GetComponent<IntroAudioManager>()._introClip = new AudioClip { name = "Intro" };
		GameObject gui = Kit.Obj("GUI", null);
		Type[] panels = { typeof(IntroPanel_1), typeof(IntroPanel_2), typeof(IntroPanel_3), typeof(IntroPanel_4) };
		for (int i = 0; i < panels.Length; i++) Kit.Panel("IntroPanel_" + (i + 1), gui, panels[i]);
		GameObject virtualButtons = Kit.Obj("VirtualButtons", gui, typeof(IntroVirtualButtonOnOff));
		Kit.Button("SkipButton", virtualButtons, typeof(BoxCollider), typeof(SkipButtonControl));
	}

	static void TheEnd()
	{
		StoryCameras();
		GameObject story = Kit.Obj("TheEndStory", null, typeof(Animation), typeof(TheEndAnimationEvents));
		StoryClipOn(story, TheEndTimes, TheEndEvents);
		Kit.Obj("TheEndManager", null, typeof(TheEndManager), typeof(TheEnd_GA_CustomEvents));
		Kit.Obj("TheEndAudio", null, typeof(TheEndAudioManager)).GetComponent<TheEndAudioManager>()._introClip = new AudioClip { name = "TheEnd" };
		Kit.Obj("TheEndShowAdManager", null, typeof(TheEndShowAdManager));
		Kit.Obj("Cage", null, typeof(ParticleSystem), typeof(TheEndSceneCageDestroy));
		Kit.Panel("TheEndPanel", Kit.Obj("GUI", null), typeof(TheEndPanel));
	}

	// The main and GUI cameras by their tags, and WipeManager with ScreenWipe and its wipe camera prefab.
	static void StoryCameras()
	{
		GameObject cams = Kit.Obj("CAMERAS", null);
		Kit.Camera("Main Camera", "MainCamera", cams);
		Kit.Camera("GUI Camera", "GuiCamera", cams);
		Kit.Obj("UIManager", null, typeof(UIManager));
		GameObject wipeCam = Kit.Prefab("Wipe Camera", typeof(Camera));
		wipeCam.tag = "WipeCamera";
		WipeManager wipe = Kit.Obj("WipeManager", null, typeof(ScreenWipe), typeof(WipeManager)).GetComponent<WipeManager>();
		wipe.wipeCamera = wipeCam.GetComponent<Camera>();
		wipe.wipeBackGroundGO = Kit.Prefab("WipeBackground");
		wipe.shapeMesh = new Mesh();
		wipe.curve = Kit.Linear();
	}

	static void StoryClipOn(GameObject go, float[] times, string[] events)
	{
		StoryClip clip = go.AddComponent<StoryClip>();
		clip.times = times;
		clip.events = events;
	}
}

// Plays an animation clip's events: at each time from the clip's start, calls the named method on the
// object's scripts, as Unity's Animation does for the events of the clip it plays.
public class StoryClip : MonoBehaviour
{
	public float[] times;
	public string[] events;
	float _start;
	int _next;

	void Start()
	{
		_start = Time.time;
		GetComponent<Animation>().Play(name);
	}

	void Update()
	{
		for (; _next < times.Length && Time.time - _start >= times[_next]; _next++)
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
			{
				MethodInfo m = b.GetType().GetMethod(events[_next], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m != null) m.Invoke(b, null);
			}
	}
}
