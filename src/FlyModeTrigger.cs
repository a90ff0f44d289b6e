/*
 * On each player entry, sends canFly through OnFlyMode so listeners can turn flying on or off.
 */
using UnityEngine;

public class FlyModeTrigger : MonoBehaviour {

    public static event System.Action<bool> OnFlyMode;

    public bool canFly;

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            if (OnFlyMode != null)
            {
                OnFlyMode(canFly);
            }
        }
    }

}
