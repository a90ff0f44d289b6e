/*
 * Spins the object about its local z axis at -20 degrees per second only while a camera can see
 * its renderer; becoming visible starts the spin coroutine, and becoming invisible stops it.
 */
using UnityEngine;
using System.Collections;

public class NewContentUnlockRotate : MonoBehaviour
{
    #region PrivateVariables
    private Transform _transform;
    private bool _isVisible;
    private float _speed = -20f;
    #endregion

    #region UnityMethods
    private void Awake()
    {
        _transform = transform;
    }
    void OnBecameVisible()
    {
        _isVisible = true;
        StartCoroutine("RotateObject");
    }
    void OnBecameInvisible()
    {
        _isVisible = false;
        StopCoroutine("RotateObject");
    }
    IEnumerator RotateObject()
    {
        while (_isVisible)
        {
            _transform.Rotate(Vector3.forward * Time.deltaTime * _speed);
            yield return null;
        }
    }
    #endregion
}
