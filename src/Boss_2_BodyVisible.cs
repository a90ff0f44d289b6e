/*
 * Broadcasts the boss body's on-screen state through a static event: true when a camera sees its
 * renderer, false when none does.
 */
using UnityEngine;

public class Boss_2_BodyVisible : MonoBehaviour 
{
    public static event System.Action<bool> OnBossBodyIsVisible;

    void OnBecameVisible()
    {
        if (OnBossBodyIsVisible != null)
        {
            OnBossBodyIsVisible(true);
        }
    }

    void OnBecameInvisible()
    {
        if (OnBossBodyIsVisible != null)
        {
            OnBossBodyIsVisible(false);
        }
    }
}
