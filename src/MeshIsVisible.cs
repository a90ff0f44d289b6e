/*
 * Relays Unity's renderer visibility callbacks as one event: true when any camera starts seeing
 * the mesh, false when none does.
 */
using UnityEngine;

public class MeshIsVisible : MonoBehaviour
{
    public event System.Action<bool> OnVisibleByCamera;

    void OnBecameVisible()
    {
        if (OnVisibleByCamera != null)
        {
            OnVisibleByCamera(true);
        }
    }

    void OnBecameInvisible()
    {
        if (OnVisibleByCamera != null)
        {
            OnVisibleByCamera(false);
        }
    }
}
