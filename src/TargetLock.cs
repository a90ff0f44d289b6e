/*
 * Hides a target mesh until MoveAlongPath signals the end of its path. It then shows the mesh,
 * enables the collider, plays a sound at a random pitch and starts the spin and scale-bounce
 * coroutines. GameManager's character reset hides it again, disables the collider and restores the
 * starting rotation. Awake captures the rotation and scale that Reset and BoingEffect work from.
 */
using UnityEngine;
using System.Collections;

public class TargetLock : MonoBehaviour 
{
	public AnimationCurve 	_animationCurve;
	public AudioClip		sfx;

	private MoveAlongPath 	_moveAlongPath;

	private Transform		_meshTransform;

	private MeshRenderer[]	_meshRenderers;

	private TrailRenderer	_trailRenderer;

	private WingFlapping	_wingFlapping;

	private Vector3			_startRotation;

	private Vector3			_startScale;

	private float			_turnSpeed 			= 40.0f;
	private float			_boingDuration		= 0.5f;

	private void Awake()
	{
		// The collider stays off until EndOfPath enables it, and Reset turns it off again.
		collider.enabled	= false;

		_moveAlongPath 		= GetComponent<MoveAlongPath>();
		_meshTransform 		= transform.FindChild("_Transform");
		_meshRenderers 		= GetComponentsInChildren<MeshRenderer>();
		_trailRenderer 		= GetComponentInChildren<TrailRenderer>();
		_wingFlapping 		= _meshTransform.FindChild("WingLeft").GetComponent<WingFlapping>();

		MeshRendererActivator(false);

		// The trail stays on even while the meshes are hidden, because MeshRendererActivator only
		// toggles MeshRenderers.
		_trailRenderer.enabled 	= true;

		_startRotation 		= _meshTransform.localEulerAngles;
		_startScale			= _meshTransform.localScale;
	}

	private void OnEnable()
	{
		_moveAlongPath.OnEndOfThePath 	+= EndOfPath;

		GameManager.OnResetCharacter 	+= Reset;
	}

	private void OnDisable()
	{
		_moveAlongPath.OnEndOfThePath 	-= EndOfPath;

		GameManager.OnResetCharacter 	-= Reset;
	}

	private void EndOfPath()
	{
		collider.enabled	= true;

		MeshRendererActivator(true);
	
		// The pitch is drawn between 0.85 and 1.0 on each arrival, so repeated blasts vary
		// slightly.
		float _blastPitch 	= Random.Range(0.85f, 1.0f);
		AudioManager.Instance.PlaySFX(sfx, SoundType.SFX, 1.0f, _blastPitch, true);

		StartCoroutine("Turn");
		StartCoroutine("BoingEffect");
	}

	private void Reset()
	{
		collider.enabled	= false;
		MeshRendererActivator(false);

		// Only Turn is stopped here; a running BoingEffect plays out on its own.
		StopCoroutine("Turn");
		_meshTransform.localEulerAngles 	= _startRotation;
	}

	private void MeshRendererActivator(bool state)
	{
		for(int i = 0; i < _meshRenderers.Length; i++)
		{
			_meshRenderers[i].enabled	= state;
		}
	}

	private IEnumerator Turn()
	{
		int i = 0;

		// After a three-frame wait, spins at 40 degrees per second about local up. The loop ends
		// once the left wing's isVisible turns false, and the wing becoming visible again does not
		// restart it.
		while(i < 3)
		{
			yield return null;
			i++;
		}

		while(_wingFlapping.isVisible)
		{
			_meshTransform.Rotate(Vector3.up * Time.deltaTime * _turnSpeed);

			yield return null;
		}
	}

	private IEnumerator BoingEffect()
	{
		float _t 	= 0.0f;

		while(_t < 1f)
		{
			_t += Time.deltaTime / _boingDuration;

			_meshTransform.localScale			= _startScale * _animationCurve.Evaluate(_t);

			yield return null;
		}
	}
}
