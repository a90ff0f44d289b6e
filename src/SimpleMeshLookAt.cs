/*
 * Turns this object to face the tagged Player every frame while a child OnBecameVisibleEvent
 * reports the mesh visible, and stops when it reports hidden. Awake caches the child before
 * OnEnable subscribes to it. Start finds the player once, and reads .transform straight away, so a
 * scene without a Player-tagged object throws there.
 */
using UnityEngine;
using System.Collections;

public class SimpleMeshLookAt : MonoBehaviour {

	private Transform _player;

	private bool _isPlayerNear;

	private Transform _meshTransform;

	private OnBecameVisibleEvent	_onBecameVisibleEvent;

	private void Awake()
	{
		_meshTransform 				= transform;

		_onBecameVisibleEvent 		= GetComponentInChildren<OnBecameVisibleEvent>();
	}//Awake.

	private void OnEnable()
	{
		_onBecameVisibleEvent.OnMeshBecameVisible 	+= BecameVisible;
	}

	private void OnDisable()
	{
		_onBecameVisibleEvent.OnMeshBecameVisible 	-= BecameVisible;
	}

	void Start () {

		_player 			= GameObject.FindGameObjectWithTag("Player").transform;
	}//Start.

	private void BecameVisible(bool isVisible)
	{
		_isPlayerNear		= isVisible;

		if(_isPlayerNear)
		{
			// Started by name because StopCoroutine(string) only stops coroutines that were
			// started with the same string.
			StartCoroutine("LookAtToPlayer");
		}
		else if(!_isPlayerNear)
		{
			StopCoroutine("LookAtToPlayer");
		}
	}//BecameVisible.

	private IEnumerator LookAtToPlayer()
	{
		while(_isPlayerNear)
		{
			// The up hint is -Vector3.forward, so the mesh's up axis leans toward negative world Z
			// as it turns to the player.
			_meshTransform.LookAt(_player, -Vector3.forward);

			yield return null;
		}
	}//LookAtToPlayer.
}//SimpleMeshLookAt.
