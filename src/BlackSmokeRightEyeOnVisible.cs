/*
 * Forwards this renderer's visibility changes as EyeIsVisible: true on becoming visible to any
 * camera, false when hidden from all.
 */
using UnityEngine;

public class BlackSmokeRightEyeOnVisible : MonoBehaviour
{
    public event System.Action<bool> EyeIsVisible;

    void OnBecameVisible()
    {
        if (EyeIsVisible != null)
        {
            EyeIsVisible(true);
        }
    }

    void OnBecameInvisible()
    {
        if (EyeIsVisible != null)
        {
            EyeIsVisible(false);
        }
    }
}
