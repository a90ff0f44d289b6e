// Small helpers the host's scene builders share: objects, scripts, prefabs and EZ GUI controls, with no art.
using System;
using UnityEngine;
using UnityEngine.Hosting;

public static class Kit
{
	// A scene object (or a prefab part, when its parent is a prefab) with the scripts given.
	public static GameObject Obj(string name, GameObject parent, params Type[] scripts)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		foreach (Type t in scripts) go.AddComponent(t);
		return go;
	}

	public static GameObject Tagged(string name, string tag, GameObject parent, params Type[] scripts)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		if (parent != null) go.transform.parent = parent.transform;
		foreach (Type t in scripts) go.AddComponent(t);
		return go;
	}

	// A prefab: a GameObject not in the scene, whose scripts wake when it is instantiated.
	public static GameObject Prefab(string name, params Type[] scripts)
	{
		GameObject go = Engine.MakePrefab(name);
		foreach (Type t in scripts) go.AddComponent(t);
		return go;
	}

	// A blank sound of half a second (the clips are art and are not here).
	public static AudioClip Clip(string name) { return new AudioClip { name = name, length = 0.5f }; }

	// The straight curve from (0, 0) to (1, 1).
	public static AnimationCurve Linear() { return new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f)); }

	// A camera object by its tag.
	public static Camera Camera(string name, string tag, GameObject parent)
	{
		return Tagged(name, tag, parent).AddComponent<Camera>();
	}

	// An EZ GUI button carrying the game's script.
	public static GameObject Button(string name, GameObject parent, params Type[] scripts)
	{
		GameObject go = Obj(name, parent, typeof(UIButton));
		foreach (Type t in scripts) go.AddComponent(t);
		return go;
	}

	// An EZ GUI toggle with its named states, carrying the game's script.
	public static GameObject Toggle(string name, GameObject parent, string[] states, params Type[] scripts)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<UIStateToggleBtn>().states = states;
		foreach (Type t in scripts) go.AddComponent(t);
		return go;
	}

	// An EZ GUI panel carrying the game's script.
	public static GameObject Panel(string name, GameObject parent, params Type[] scripts)
	{
		GameObject go = Obj(name, parent, typeof(UIPanel));
		foreach (Type t in scripts) go.AddComponent(t);
		return go;
	}

	// An EZ GUI text carrying the game's script.
	public static GameObject Text(string name, GameObject parent, params Type[] scripts)
	{
		GameObject go = Obj(name, parent, typeof(SpriteText));
		foreach (Type t in scripts) go.AddComponent(t);
		return go;
	}

	// Taps a control as a finger does: press, then tap and release on the control.
	public static void Tap(GameObject control)
	{
		IUIObject ui = (IUIObject)control.GetComponent(typeof(IUIObject));
		foreach (POINTER_INFO.INPUT_EVENT e in new[] { POINTER_INFO.INPUT_EVENT.PRESS, POINTER_INFO.INPUT_EVENT.TAP, POINTER_INFO.INPUT_EVENT.RELEASE })
		{
			POINTER_INFO ptr = new POINTER_INFO();
			ptr.evt = e;
			ptr.active = e == POINTER_INFO.INPUT_EVENT.PRESS;
			ui.OnInput(ptr);
		}
	}
}
