/*
 * Spins the object about its local z axis at -20 degrees per second, scaled by frame time.
 */
using UnityEngine;

public class GuiSunShineRotate : MonoBehaviour
{
    #region PrivateVariables
    private Transform _transform;
    private float _speed = -20f;
    #endregion

    #region UnityMethods
    private void Awake()
    {
        _transform = transform;
    }
    
    private void Update()
    {
        _transform.Rotate(Vector3.forward * Time.deltaTime * _speed);
    }
    #endregion

}
