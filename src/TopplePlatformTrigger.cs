/*
 * Raises the instance event OnBeginTopple the first time the player enters, so only objects
 * subscribed to this trigger react. GameManager's reset clears _hasTouched so it can fire again.
 */
using UnityEngine;

public class TopplePlatformTrigger : MonoBehaviour {

    public event System.Action OnBeginTopple;

    private bool _hasTouched;

    private void OnEnable()
    {
        GameManager.OnResetCharacter += Reset;
    }

    private void OnDisable()
    {
        GameManager.OnResetCharacter -= Reset;
    }

    private void OnTriggerEnter(Collider col)
    {
		if (col.CompareTag("Player"))
		{
            if (!_hasTouched)
            {
                _hasTouched = true;
                if (OnBeginTopple != null)
                {
                    OnBeginTopple();
                }
            }            	
		}
    }

    private void Reset()
    {
        _hasTouched = false;
    }
}
