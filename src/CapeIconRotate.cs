/*
 * Bobs the parent object up and down around its starting position while the renderer is visible.
 * The mesh is hidden during fly mode and shown again when fly mode ends or the character resets.
 */
using UnityEngine;
using System.Collections;

public class CapeIconRotate : MonoBehaviour {
		
	private Transform _transform;
	private MeshRenderer _meshRenderer;
	private bool _isVisible;
	private Vector3 _startPos;
	
	void Awake () {
		// Moves the parent rather than this object; _startPos is captured once so the bobbing
		// cannot drift.
		_transform = transform.parent;
		_startPos = _transform.position;
		_meshRenderer = GetComponent<MeshRenderer>();
	}

	//----------- Register Events and Actions -----------//
	void OnEnable () {
		// event
		// FlyModeTrigger - OnFlyMode
		FlyModeTrigger.OnFlyMode += DisableMeshRenderer;
		//action
		// GameManager - _onResetCharacter
		GameManager.OnResetCharacter += EnableMeshRenderer;
	}
	
	//----------- Un-Register Events and Actions -----------//
	void OnDisable () {
		// event
		// FlyModeTrigger - OnFlyMode
		FlyModeTrigger.OnFlyMode -= DisableMeshRenderer;
		//action
		// GameManager - _onResetCharacter
		GameManager.OnResetCharacter -= EnableMeshRenderer;
	}
	
	//----------- Mono Event -----------//
	void OnBecameVisible () {
		_isVisible = true;
		// Started by name so OnBecameInvisible can stop it by the same name.
		StartCoroutine("TurnCape");
	}

	void OnBecameInvisible () {
		_isVisible = false;
		StopCoroutine("TurnCape");
	}	

	void Start () {
		_meshRenderer.enabled = true;
	}

	//----------- Event and Action Methods -----------//
	// FlyModeTrigger - _onFlyMode
	void DisableMeshRenderer (bool canFly) {
		if (canFly) {
			_meshRenderer.enabled = false;
		}
		else {
			_meshRenderer.enabled = true;
		}
	}
	
	// GameManager - _onResetCharacter
	void EnableMeshRenderer () {
		_meshRenderer.enabled = true;
	}

	IEnumerator TurnCape() {
		Vector3 _currentPos = _startPos;
		while (_isVisible) {
			// The offset ranges over plus or minus 0.5 units and repeats every π seconds, about
			// 3.14, because the sine runs at twice game time.
			_transform.position = _currentPos + (Vector3.up * (Mathf.Sin(Time.time * 2f) * 0.5f));
			yield return null;
		}
	}
}
