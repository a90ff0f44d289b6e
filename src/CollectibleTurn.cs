/*
 * Spins a collectible, and optionally bobs it, only while its child mesh is on screen. The single
 * child's MeshIsVisible reports visibility changes. Becoming visible starts a coroutine that sets
 * rotation and local position each frame until the mesh is reported invisible. Offsets taken from
 * the world position stagger the phases of neighbouring items.
 */
using UnityEngine;
using System.Collections;

public class CollectibleTurn : MonoBehaviour
{
    private float _turnSpeed = 150;
    private float _bounceHeight = 0.4f;
    private float _bounceSpeed = 3;    
    
    public bool canHover = true;

    private bool _isVisible;
    private Transform _transform;
    private float _positionOffset;
    private float _rotationOffset;
    private Vector3 _startUpPosition;
    private Vector3 _startUpRotation;

    MeshIsVisible _meshIsVisible;

    
    void Awake()
    {
        _transform = transform;
        // World x seeds the bob phase, so stones in a row do not move in unison.
        _positionOffset = _transform.position.x;

        _rotationOffset = _transform.position.x + _transform.position.y;
        _startUpPosition = _transform.localPosition;
        // Example: an object at (12, 3) gives an offset of 15, so it starts turned 150 degrees
        // about y.
        _startUpRotation = new Vector3(0, (_rotationOffset % 360) * 10, 0);

        // OnEnable subscribes through _meshIsVisible, so the object must have exactly one child.
        if (transform.childCount == 1)
        {
           _meshIsVisible = transform.GetChildByName(0).GetComponent<MeshIsVisible>();
        }
        else if(transform.childCount == 0 && Debug.isDebugBuild)
        {
            Debug.LogError("There isnt any object as CollectibleMesh!!!");
        }
        else if (transform.childCount > 1 && Debug.isDebugBuild)
        {
            Debug.LogError("There are many object as CollectibleMesh!!!");
        }
    }

    void OnEnable()
    {
        _meshIsVisible.OnVisibleByCamera += VisibleByCamera;
    }

    void OnDisable()
    {
        _meshIsVisible.OnVisibleByCamera -= VisibleByCamera;
    }

    IEnumerator TurnObject()
    {
        while (_isVisible)
        {
            // The angle is computed from Time.time rather than accumulated, so the spin stays in
            // phase after time spent off screen.
            _transform.localEulerAngles = _startUpRotation + (Vector3.up * (Time.time * _turnSpeed));

            if (canHover)
            {
                // The bob is a sine of amplitude 0.4 around the starting local position, with a
                // period of about 2.1 seconds at speed 3.
                _transform.localPosition = _startUpPosition + (Vector3.up * Mathf.Sin((Time.time + _positionOffset) * _bounceSpeed) * _bounceHeight);
            }            
            
            yield return null;
        }
    }

    void VisibleByCamera(bool isVisible)
    {
        _isVisible = isVisible;

        if (_isVisible)
        {
            StartCoroutine(TurnObject());
        }
    }
}
