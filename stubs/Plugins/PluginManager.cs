// Part of the plugin stand-ins, not a plugin's API: a plugin's manager object, kept across scenes, on which the
// answers the native side gives after a call returns wait; they are delivered in its next Update.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class PluginManager<T> : MonoBehaviour where T : PluginManager<T>
{
	static T instance;
	readonly List<Action> answers = new List<Action>();

	internal static void Answer(Action answer)
	{
		if (instance == null) {
			GameObject go = new GameObject(typeof(T).Name);
			DontDestroyOnLoad(go);
			instance = go.AddComponent<T>();
		}
		instance.answers.Add(answer);
	}

	void Update()
	{
		Action[] now = answers.ToArray();
		answers.Clear();
		foreach (Action answer in now)
			answer();
	}
}
