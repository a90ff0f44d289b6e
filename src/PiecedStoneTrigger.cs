/*
 * Raises OnPlayerTriggerEnter once when a Player-tagged collider enters, and does not raise it
 * again until a character reset clears the latch.
 */
using UnityEngine;

public class PiecedStoneTrigger : MonoBehaviour
{
	private bool hasTouched;
	
	public event System.Action OnPlayerTriggerEnter;

	private void OnEnable ()
	{
		GameManager.OnResetCharacter += Reset;
	}

	private void OnDisable ()
	{
		GameManager.OnResetCharacter -= Reset;
	}

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
			// Re-entering before a reset raises nothing.
			if(!hasTouched){
            	hasTouched = true;
				if (OnPlayerTriggerEnter != null)
        		{
            		OnPlayerTriggerEnter();
        		}	
			}
        }
    }
	
	private void Reset ()
	{		
		hasTouched = false;
	}
}
