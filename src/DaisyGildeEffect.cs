/*
 * Attaches a spinning flower to the player's right hand while gliding, and hides its objects one
 * by one over the glide. Start caches the hand, the player state and the glide time. LateUpdate
 * follows the hand after animation each frame, or parks the flower far off screen and restores
 * every object when the player is not gliding. Once control has been disabled, the flower stays
 * parked.
 */
using UnityEngine;


public class DaisyGildeEffect : MonoBehaviour 
{	
    public GameObject[] _objects;

	Transform _hand;
	Transform _rotationTransform;
    Transform _root;

	PlayerState _playerState;
    ParticleSystem _fx;
    
	float _glideTime;
    float _startTime;
    
	bool _hasStarted;
	int _order;
    bool _disableControl;

    Vector3 _defaultPosition = new Vector3(-1000, 1000, 0);
    float _turnSpeed = 1;

    void Awake()
    {
        _rotationTransform = transform.FindChild("_Transform");
        _root = transform;
        _root.position = _defaultPosition;

        _fx = GetComponentInChildren<ParticleSystem>();
    }

    void OnEnable()
    {
        MutePlayerControl.OnDisableControl += DisableControl;
    }

    void OnDisable()
    {
        MutePlayerControl.OnDisableControl -= DisableControl;
    }

	void Start()
	{
		_hand = GameObject.Find("handRight").transform;
		_playerState = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerState>();
		_glideTime = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMotor>().glideTime;
	}
	
	void LateUpdate () 
	{
		if (_playerState.state == PlayerState.CharacterState.Gliding && !_disableControl)
		{
            _root.position = _hand.position;
            RotateDaisy();
            RemoveObjects();
		}
		else
		{
			_root.position = _defaultPosition;
            ResetObjects();
		}
	}

    void RotateDaisy()
    {
        // Turns one full revolution per second when _turnSpeed is 1.
        _rotationTransform.Rotate(Vector3.up * Time.deltaTime * 360 * _turnSpeed);
    }
	
    void RemoveObjects()
	{
		if (!_hasStarted)
		{
			_hasStarted = true;
			_startTime = Time.time;
		}
		
		// Hides one object every eighth of the glide time. With a glide time of 2 seconds, one
		// goes every 0.25 seconds.
		if (Time.time - _startTime > _glideTime / 8)
		{
			_startTime = Time.time;
			_objects[_order].SetActive(false);
            _fx.Play();
			++ _order;
		}
	}

    void ResetObjects()
	{
		for (int i = 0; i < _objects.Length; i++)
		{
            _objects[i].SetActive(true);
		}

		_order = 0;
		_startTime = 0;
		_hasStarted = false;
	}

    void DisableControl()
    {
        _disableControl = true;
    }
}
