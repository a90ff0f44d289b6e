/*
 * On every player entry, sends reverseDirection through OnHorizontalMode; the event carries only
 * that flag.
 */
using UnityEngine;

public class HorizontalModeAutoTrigger : MonoBehaviour {

    public static event System.Action<bool> OnHorizontalMode;

    public bool reverseDirection;

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            if (OnHorizontalMode != null)
            {
                OnHorizontalMode(reverseDirection);
            }
        }       
    }

}
