/*
 * Holds the object at the offset it had from the tagged main camera at Awake and turns it to face
 * along the camera's view.
 */
using UnityEngine;

public class FaceToCamera : MonoBehaviour
{
    #region PrivateVariables
    private Transform _cam;
    private Transform _transform;
    private Vector3 _difference;
    #endregion
    #region UnityMethods 

    private void Awake()
    {
        _cam = GameObject.FindGameObjectWithTag("MainCamera").transform;
        _transform = transform;
        _difference = _transform.position - _cam.position;
    }

    private void Update()
    {
        // Forward is aimed along the camera's backward axis, so the object's front faces the lens,
        // and its up follows the camera's up.
        _transform.LookAt(_transform.position + _cam.rotation * Vector3.back, _cam.rotation * Vector3.up);
        _transform.position = _cam.position + _difference;
    }
    #endregion
}
