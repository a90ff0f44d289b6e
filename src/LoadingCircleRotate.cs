/*
 * Spins the object about its local y axis every frame at _speed degrees per second, which defaults
 * to -75.
 */
using UnityEngine;

public class LoadingCircleRotate : MonoBehaviour
{
    #region PrivateVariables
    private Transform _transform;
    public float _speed = -75f;
    #endregion

    #region UnityMethods
    void Awake()
    {
        _transform = transform;
    }
    void Update()
    {
        _transform.Rotate(Vector3.up * Time.deltaTime * _speed);
    }
    #endregion
}
