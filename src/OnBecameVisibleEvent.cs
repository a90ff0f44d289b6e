/*
 * Forwards the renderer's visibility changes as an event: true when a camera starts seeing it,
 * false when none does; nothing is raised when there are no listeners.
 */
using UnityEngine;

public class OnBecameVisibleEvent : MonoBehaviour
{

    #region PublicVariables
    public event System.Action<bool> OnMeshBecameVisible;
    #endregion

    #region UnityMethods
    private void OnBecameVisible()
    {
        if (OnMeshBecameVisible != null)
        {
            OnMeshBecameVisible(true);
        }
    }
    private void OnBecameInvisible()
    {
        if (OnMeshBecameVisible != null)
        {
            OnMeshBecameVisible(false);
        }
    }
    #endregion
}
