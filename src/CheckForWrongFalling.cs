/*
 * Polls once a second for a player who is moving down in the falling state with no ground below,
 * and raises the self-eliminate event once that fall has lasted more than two seconds. Death and
 * character reset events clear the fall tracking, and the event fires at most once until one of
 * them clears the sent flag.
 */
using UnityEngine;

public class CheckForWrongFalling : MonoBehaviour {
	
	[HideInInspector]
	public LayerMask layerMask;
	
	private CharacterController _cc;
	private bool _isFalling = false;
	private bool _isDead = false;
	private float _fallingStartTime;
	private Transform _transform;
	private float _fallingTimeThreshold = 2f;
	private bool _hasSendedEvent;
	private PlayerState _playerState;
	
	public static event System.Action OnSelfEliminatePlayer;
	
	private void Awake() 
	{
		// The check starts almost at once and then repeats every second rather than every frame,
		// so a fall first seen at one poll is reported at the second or third poll after it.
		InvokeRepeating("SearchForGround", 0.01f,1f);
		
		_transform = this.transform;
		_cc =GetComponent<CharacterController>();
		_playerState = _cc.gameObject.GetComponent<PlayerState>();
	}
	
	// register event
	private void OnEnable() 
	{
		GameManager.OnResetCharacter += this.Reset;
		DeathTrigger.OnPlayerIsDead += this.PlayerIsDead;
	}
	
	private void OnDisable() 
	{
		GameManager.OnResetCharacter -= this.Reset;
		DeathTrigger.OnPlayerIsDead -= this.PlayerIsDead;
	}
	
	private void Reset()
	{
		_isFalling = false;
		_isDead = false;
		_hasSendedEvent = false;
	}
	
	private void PlayerIsDead()
	{
		_isDead = true;
		_isFalling = false;
		_hasSendedEvent = false;
	}
	
	private void SearchForGround()
	{
		if (!_hasSendedEvent)
		{
			if (_cc.velocity.y < 0 && _playerState.state == PlayerState.CharacterState.Falling)
			{
				// No hit within 250 units on the given layers counts as having no ground below;
				// any hit clears the fall timer.
				if (!Physics.Raycast(_transform.position, Vector3.down, 250, layerMask))
				{
					if (!_isDead && !_isFalling)
					{
						_isFalling = true;
						_fallingStartTime = Time.time;
					}
					else if (_isFalling && (Time.time - _fallingStartTime) > _fallingTimeThreshold && !_hasSendedEvent)
					{
						_hasSendedEvent = true;
						
						if (OnSelfEliminatePlayer != null)
						{
							OnSelfEliminatePlayer();
						}
					}
				}
				else if (!_isDead)
				{
					_isFalling = false;
				}
			}
			else if (!_isDead)
			{
				_isFalling = false;
			}
		}
		else if (!_isDead)
		{
			_isFalling = false;
		}
	}
}
