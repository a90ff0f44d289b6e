/*
 * Creates the menu SFX and music objects from prefabs and parents both under one object named
 * AUDIO, found by name or created when absent.
 */
using UnityEngine;

public class MainMenuAudioCreator : MonoBehaviour
{
	public GameObject menuSFX;
	public GameObject menuMusic;
	
	private void Awake()
	{
		GameObject _sfx = (GameObject)Instantiate(menuSFX);
		GameObject _music = (GameObject)Instantiate(menuMusic);
		
		// GameObject.Find sees only active objects, so an inactive AUDIO object leads to a second
		// one being created.
		GameObject _box = GameObject.Find("AUDIO");
		
		if(_box == null)
			_box = new GameObject("AUDIO");
		
		_sfx.transform.parent = _box.transform;
		_music.transform.parent = _box.transform;
	}
}
