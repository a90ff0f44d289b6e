/*
 * Scales this camera's field of view by 1.78 over the main camera's aspect, capped at fovMax or
 * 55.
 */
using UnityEngine;

public class FixRatio : MonoBehaviour {
	public bool useMaxThisRatio = false;
	public float fovMax;
	
	void Awake() {
		float aspectRatio = 1.78f;
		float screenRatio = Camera.main.aspect;
		float curFov = camera.fieldOfView;
		float newFov = aspectRatio / screenRatio;

		switch(Application.loadedLevelName)
		{
		case "Level_10":
		case "Level_20":
		case "Level_30":
		case "Level_40":
			useMaxThisRatio = false;
			break;
		}

		// For example, an aspect of 1.6 and a FOV of 45 give about 50.1; the four listed scenes
		// always use the 55 cap.
		camera.fieldOfView = useMaxThisRatio ? Mathf.Min(newFov * curFov, fovMax) : 
			Mathf.Min(newFov * curFov, 55f);
	}
}
