/*
 * Reports a wind zone to listeners: entering sends (true, windSpeed) and leaving sends (false, 0).
 */
using UnityEngine;

public class FlyModeWindSpeedChangeTrigger : MonoBehaviour {

    public static event System.Action<bool, float> OnChangeWindSpeed;

    public float windSpeed;

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            if (OnChangeWindSpeed != null)
            {
                OnChangeWindSpeed(true, windSpeed);
            }
        }
    }
    private void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            if (OnChangeWindSpeed != null)
            {
                // Exit always sends 0 and does not restore any earlier speed.
                OnChangeWindSpeed(false, 0f);
            }
        }
    }

	
}
