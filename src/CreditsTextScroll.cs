/*
 * Scrolls the credits text upward while the credits screen is open. Holding Jump speeds it up, and
 * holding the pointer drags it vertically. Once the text has scrolled off the top, it wraps back
 * to the screen bottom. A credits-read flag is saved and a static event raised once per profile.
 * Opening credits starts the ScrollPanel coroutine; returning to options stops it and puts the
 * text back where Start found it.
 */
using System;
using UnityEngine;
using System.Collections;

public class CreditsTextScroll : MonoBehaviour
{
    public static event Action OnReadCredits;

    /// <summary>
    /// Auto-scroll speed in world units per second; _maxSpeed applies while Jump is held, so
    /// scrolling runs three times faster.
    /// </summary>
    private float _defaultSpeed = 5f;

    private float _maxSpeed = 15f;

    private bool _canScroll;
    private Transform _transform;
    private float _speed;
	private Vector3 _startPosition;
	private Transform _endPoint;
    private Vector3 _screenTopPoint;
    private Vector3 _screenBottomPoint;
    private Camera _guiCam;
	private bool _hasRead;
	
	private void Awake()
	{
		_transform = transform;
		_endPoint = _transform.FindChild("_BottomPoint");
        _speed = _defaultSpeed;
		// Loaded once in Awake; a 1 in PlayerPrefs means the read event has already fired and will
		// not fire again.
		_hasRead = PlayerPrefs.GetInt("ReadCredits",0) == 1 ? true : false;
	}
	
	private void Start()
	{
        _guiCam = GameObject.FindGameObjectWithTag("GuiCamera").camera;
		_startPosition = _transform.position;
        _screenTopPoint = ScreenPlacement.topCenter;
        _screenBottomPoint = ScreenPlacement.bottomCenter;
	}

	private void OnEnable()
	{
		MainMenuGuiManager.OnBackToOptions += FadeOutPanel;
		CreditsButtonControl.OnPressCreditsButton += FadeInPanel;
	}
	
	private void OnDisable()
	{
		MainMenuGuiManager.OnBackToOptions -= FadeOutPanel;
		CreditsButtonControl.OnPressCreditsButton -= FadeInPanel;
	}

	private void FadeOutPanel()
	{
        _canScroll = false;
        // Stopping by name works only because FadeInPanel started the coroutine by the same
        // string; _canScroll also ends its loop on the next frame.
        StopCoroutine("ScrollPanel");
        _transform.position = _startPosition;
	}
	
	private void FadeInPanel()
	{
        _canScroll = true;
        StartCoroutine("ScrollPanel");
	}
	
	private IEnumerator ScrollPanel ()
	{
		Vector3 _lastPosition = Vector3.zero;
        Vector3 _firstMousePosiition = Vector3.zero;
        bool _hasTouched = false;
		int _loopCount = 0;
		
		while(_canScroll)
		{			
			// Scrolls only while the bottom marker is still below the screen top and the text
			// origin is at or above the screen bottom; otherwise it wraps.
			if (_endPoint.position.y < _screenTopPoint.y && _transform.position.y >= _screenBottomPoint.y)
			{
				if (Input.GetButton("Jump"))
				{
					_speed = _maxSpeed;
				}
				else
				{
					_speed = _defaultSpeed;
				}
				
				// While the pointer is up, the text auto-scrolls and its position is recorded as
				// the base for the next drag.
				if (!Input.GetMouseButton(0))
				{
					_transform.Translate(Vector3.up * _speed * Time.deltaTime);
					_lastPosition = _transform.position;
					_hasTouched = false;
				}
				else if (Input.GetMouseButton(0))
				{
					if (!_hasTouched)
					{
						_hasTouched = true;
						_firstMousePosiition = _guiCam.ScreenToWorldPoint(Input.mousePosition);
					}
					// The offset from the press point is taken in GUI-camera world space with x
					// zeroed, so the drag moves the text only vertically from where auto-scroll
					// left it.
					Vector3 _mousePosition = _guiCam.ScreenToWorldPoint(Input.mousePosition) - _firstMousePosiition;
					_mousePosition.x = 0;
					_transform.position = _lastPosition + _mousePosition;
				}
			}
			else
			{
				// The first wrap (count 0) happens when the text is first placed at the bottom, so
				// the event fires on the second wrap, after one full pass of the credits has been
				// scrolled.
				if (!_hasRead && _loopCount == 1)
				{
					_hasRead = true;
					PlayerPrefs.SetInt("ReadCredits", 1);
					if (OnReadCredits != null) OnReadCredits();
				}
				// Wraps to the screen bottom's height with x and z set to zero.
				Vector3 _pos = Vector3.zero;
				_pos.y = _screenBottomPoint.y;
                _transform.position = _pos;
                _loopCount++;
			}
			yield return null;
		}
	}
}
