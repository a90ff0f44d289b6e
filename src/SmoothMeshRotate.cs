/*
 * Turns the child transform named "MeshTransform" about its local Y axis, moving from a signed
 * start angle to a final angle over a set time, one step per frame.
 */
using UnityEngine;
using System.Collections;

public class SmoothMeshRotate : MonoBehaviour {

	// Script in charge of the smooth rotation for the stick hero
	public Transform _meshTransform;

	void Awake () {
		_meshTransform = transform.Find ("MeshTransform");
	}

	public IEnumerator ProcessRotation (float startYRot, int rotationDirection, float rotationDuration, float finalRotation = 0f) {
		Quaternion _finalRotation = Quaternion.Euler (0f, finalRotation, 0f);
		Quaternion _startRotation = Quaternion.Euler (0f, startYRot * -rotationDirection, 0f);
		float _t = 0;

		while (_t < 1) {
			// _t rises by deltaTime/rotationDuration each frame, so a 0.5 duration ends after
			// about 0.5 seconds; Slerp clamps a final _t above 1.
			_t += Time.deltaTime * (1 / rotationDuration);
			_meshTransform.localRotation = Quaternion.Slerp (_startRotation, _finalRotation, _t);
			yield return null;
		}
	}
}
