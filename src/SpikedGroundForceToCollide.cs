/*
 * At Awake, sets up the child spiked-ground components from the object's tilt. If its up axis is
 * less than 90 degrees from world up, it sets forceToCollide and DeathTrigger.finalYSpeed 5;
 * otherwise it sets false and 0.
 */
using UnityEngine;

public class SpikedGroundForceToCollide : MonoBehaviour {
	
	private SpikedGroundCollider _spikedGroundCollider;
	private float _finalYForce = 5;
	
	private DeathTrigger _deathTrigger;	
	private bool _forceToCollide = false;
	private float _tempYForce = 0;
	
	private void Awake ()
	{
		_spikedGroundCollider = GetComponentInChildren<SpikedGroundCollider>();
		_deathTrigger = GetComponentInChildren<DeathTrigger>();
		if (Vector3.Angle(transform.up, Vector3.up) < 90)
		{
			_forceToCollide = true;
			_tempYForce = _finalYForce;
		}
		SetComponents();
	}
	
	private void SetComponents ()
	{
		_spikedGroundCollider.forceToCollide = _forceToCollide;
		_deathTrigger.finalYSpeed = _tempYForce;
	}
}
