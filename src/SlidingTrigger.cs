/*
 * Raises the static OnSliding event when the Player enters: true for a trigger whose slideState is
 * start, false for end.
 */
using UnityEngine;

public class SlidingTrigger : MonoBehaviour
{
	public static event System.Action< bool > OnSliding;

	public enum TriggerState
	{
	    start,
	    end
	}

	public TriggerState slideState = TriggerState.start;

	private void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag ("Player"))
		{
			if(slideState == TriggerState.start)
			{                   
				// The null check skips raising when no listener is subscribed.
				if(OnSliding != null)
					OnSliding(true);
			}
			else if(slideState == TriggerState.end)
			{
				if(OnSliding != null)
					OnSliding(false);
			}
		}
	}
}
