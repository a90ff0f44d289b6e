/*
 * Keeps this object parked far above the scene, follows the player's position every frame while
 * fly mode is on, and returns it to the parked spot on a character reset.
 */
using UnityEngine;
using System.Collections;

public class CapeTrail : MonoBehaviour {
	
	//VARS
	private Transform _transform;
	private Transform _player;
	
	private bool _canFly = false;
	
	/// <summary>
	/// Parking spot used on wake and after each reset, far above the play area.
	/// </summary>
	private Vector3 _capeStartPosition = new Vector3(0, 9999, 0);
	
	private void Awake() 
	{
		_transform = this.transform;
			
		_transform.position = _capeStartPosition;
	}
	
	private void Start()
	{
		_player = GameObject.FindGameObjectWithTag("Player").transform;
		
		this.transform.parent = GameObject.Find("FLYMODE").transform;
	}
	
	// register event
	private void OnEnable() 
	{
		FlyModeTrigger.OnFlyMode += this.Fly;
		
		GameManager.OnResetCharacter += this.Reset;
	}
	
	private void OnDisable() 
	{
		FlyModeTrigger.OnFlyMode -= this.Fly;
		
		GameManager.OnResetCharacter -= this.Reset;
	}
	
	private void Fly(bool canFly) 
	{
		_canFly = canFly;
		
		if (_canFly)
		{
			this.CapeOn();
		}
	}
	
	private void CapeOn()
	{
		this.StartCoroutine("MoveCape");
	}
	
	private void Reset()
	{
		this.StopCoroutine("MoveCape");
		
		_transform.position = _capeStartPosition;
	}
	
	private IEnumerator MoveCape()
	{
		// A fly event with false ends the loop, and the object stays where it was until a reset
		// moves it back.
		while (_canFly)
		{
			_transform.position = _player.position;
			
			yield return null;
		}
	}
}
