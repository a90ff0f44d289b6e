/*
 * Turns this effect 180 degrees about Z unless the grandparent's FreeMove has reverseAnimation
 * set.
 */
using UnityEngine;

public class FallingDownLavaBallFXOrient : MonoBehaviour
{
    void Start()
    {
        var _freeMove = transform.parent.parent.GetComponent<FreeMove>();
        if (!_freeMove.reverseAnimation)
        {
            transform.localEulerAngles = new Vector3(0f, 0f, 180f);
        }
    }
}
