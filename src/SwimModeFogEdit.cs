using UnityEngine;
using System.Collections;

public class SwimModeFogEdit : MonoBehaviour {

	// Script in charge of changing the fog color and distance

	private float _fogStartDistance;				// Save the current Fog Start Distance
	private float _fogEndDistance;					// Save the current Fog End Distance
	private Vector3 _fogColor;						// Save the current Fog Color

	private float _overrideStart = -10f;			// New Fog Start Distance
	private float _overrideEnd = 150f;				// New Fog End Distance
	private Vector3 _overrideColor = new Vector3 (0f, 176f/255f, 205f/255f);					// New Fog Color

	void Awake () {
		// Set the base fog variables
		_fogStartDistance = RenderSettings.fogStartDistance;
		_fogEndDistance = RenderSettings.fogEndDistance;
		_fogColor = new Vector3 (RenderSettings.fogColor.r, RenderSettings.fogColor.g, RenderSettings.fogColor.b);
	}

	void OnEnable () {
		SwimModeTrigger.OnSwimMode += Swim;
		GameManager.OnResetCharacter += Reset;
	}

	void OnDisable () {
		SwimModeTrigger.OnSwimMode -= Swim;
		GameManager.OnResetCharacter -= Reset;
	}

	void Reset () {
		// Reset the fog values if the player reset the character
		RenderSettings.fogStartDistance = _fogStartDistance;
		RenderSettings.fogEndDistance = _fogEndDistance;
		RenderSettings.fogColor = new Color(_fogColor.x, _fogColor.y, _fogColor.z);
	}

	void Swim (bool canSwim) {
		if (canSwim) {
			StopAllCoroutines ();
			StartCoroutine (FogTransition (_overrideStart, _overrideEnd, _overrideColor));
		} else {
			StopAllCoroutines ();
			StartCoroutine (FogTransition (_fogStartDistance, _fogEndDistance, _fogColor));
		}
	}

	IEnumerator FogTransition (float startValue, float endValue, Vector3 fogColor) {
		// Lerp function

		float _t = 0;
		Vector3 _newColor = new Vector3(RenderSettings.fogColor.r, RenderSettings.fogColor.g, RenderSettings.fogColor.b);

		while (_t < 3f && RenderSettings.fogEndDistance != endValue) {
			_t += Time.deltaTime;
			RenderSettings.fogStartDistance = Mathf.MoveTowards (RenderSettings.fogStartDistance, startValue, Time.deltaTime * 120f);
			RenderSettings.fogEndDistance = Mathf.MoveTowards (RenderSettings.fogEndDistance, endValue, Time.deltaTime*120f);
			_newColor = Vector3.MoveTowards (_newColor, fogColor, Time.deltaTime * 2f);
			RenderSettings.fogColor = new Color(_newColor.x, _newColor.y, _newColor.z);
			yield return null;
		}

	}
}
