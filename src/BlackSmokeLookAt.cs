/*
 * Turns this object to face the player every frame while its child eye is on screen. It starts and
 * stops a named coroutine on the eye's visibility events.
 */
using UnityEngine;
using System.Collections;

public class BlackSmokeLookAt : MonoBehaviour 
{
    Transform _player;
    Transform _movingTransform;
    BlackSmokeRightEyeOnVisible _bs;
    bool _isVisible;
    
    void Awake()
    {
        _bs = GetComponentInChildren<BlackSmokeRightEyeOnVisible>();
    }

	void Start() 
    {
        _movingTransform = transform;
	    _player = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
    void OnEnable()
    {
        _bs.EyeIsVisible += LookAt;
    }

    void OnDisable()
    {
        _bs.EyeIsVisible -= LookAt;
    }

    void LookAt(bool state)
    {
        _isVisible = state;

        if (_isVisible)
        {
            // Started by name so that StopCoroutine with the same string can end it.
            StartCoroutine("LookAtCoroutine");
        }
        else
        {
            StopCoroutine("LookAtCoroutine");
        }
    }

    IEnumerator LookAtCoroutine()
    {
        while (_isVisible)
        {
            // Rotates the whole object so its forward axis points at the player's position.
            _movingTransform.LookAt(_player);

            yield return null;
        }
    }
}
