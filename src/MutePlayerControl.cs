/*
 * Raises OnDisableControl whenever the player enters; the event carries no data and has no
 * one-shot guard.
 */
using UnityEngine;

public class MutePlayerControl : MonoBehaviour {

    public static event System.Action OnDisableControl;

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            if (OnDisableControl != null)
            {
                OnDisableControl();
            }
        }
    }
}
