/*
 * Chooses a music prefab from Resources by GameManager.Instance.levelId when Awake runs. The
 * ranges are 1–9, 10, 11–20, 21–30 and 31–40. It then instantiates that prefab and the sfx prefab,
 * and places both clones and this object under one scene object named "AUDIO".
 */
using UnityEngine;

public class AudioCreator : MonoBehaviour {

	#region Variables
	public GameObject sfx;
	#endregion

	#region Private Methods
	void Awake () {
		
		GameObject _music;
		// Example: levelId 10 fails the first range and loads the boss track, while 15 loads the
		// world 2 track.
		if(GameManager.Instance.levelId >= 1 && GameManager.Instance.levelId <= 9)
		{
			_music = Resources.Load( "AUDIO/Music/Music_World_1" ) as GameObject;
		}
		else if(GameManager.Instance.levelId == 10)
		{
			 _music = Resources.Load( "AUDIO/Music/Music_World_1_BOSS" ) as GameObject;
		}
		else if(GameManager.Instance.levelId >= 11 && GameManager.Instance.levelId <= 20)
		{
			 _music = Resources.Load( "AUDIO/Music/Music_World_2" ) as GameObject;
		}
		else if(GameManager.Instance.levelId >= 21 && GameManager.Instance.levelId <= 30)
		{
			 _music = Resources.Load( "AUDIO/Music/Music_World_3" ) as GameObject;
		}
		else if(GameManager.Instance.levelId >= 31 && GameManager.Instance.levelId <= 40)
		{
			 _music = Resources.Load( "AUDIO/Music/Music_World_4" ) as GameObject;
		}
		else
		{
			_music = null;
		}

		GameObject musicClone = Instantiate( _music ) as GameObject;
		GameObject sfxClone = Instantiate( sfx ) as GameObject;

		GameObject parent = GameObject.Find("AUDIO"); // Add a parent game object for all audio clips.
		// Reusing an AUDIO object already in the scene avoids creating a second parent of that
		// name.
		if(parent == null)
		{
			parent = new GameObject("AUDIO");
		}

		musicClone.transform.parent = parent.transform;
		sfxClone.transform.parent = parent.transform;
		transform.parent = parent.transform;
	}
	#endregion
}
