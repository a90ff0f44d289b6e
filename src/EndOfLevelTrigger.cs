/*
 * Raises OnEndOfLevel the first time the player enters; nothing here clears _hasTouched, so each
 * instance fires it once.
 */
using UnityEngine;

public class EndOfLevelTrigger : MonoBehaviour {

    public static event System.Action OnEndOfLevel;

    private bool _hasTouched;

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            if (!_hasTouched)
            {
                _hasTouched = true;
                if (OnEndOfLevel != null)
                {
                    OnEndOfLevel();
                }
            }
        }
    }
	
}
