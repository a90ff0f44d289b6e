/*
 * Hides its object by moving it to y = 1000 when an ad-free purchase event fires, and puts it back
 * at the position recorded in Start when a failed double check is reported.
 */
using UnityEngine;

public class RemoveAdCheck : MonoBehaviour
{
    Vector3 _startPosition;

	void OnEnable()
    {
        IAPManager.OnPurchaseAdFreeMode += RemoveButton;
        IAPManager.OnFailDoubleCheck += RestoreButton;
    }

	void OnDisable()
    {
		IAPManager.OnPurchaseAdFreeMode -= RemoveButton;
		IAPManager.OnFailDoubleCheck -= RestoreButton;
	}

	void Start()
    {
		// A restore that ran before Start would move the object to the origin, the field's
		// default.
		_startPosition = gameObject.transform.position;
	}

	void RemoveButton()
    {
        DisappearButton();     
	}

    void DisappearButton()
    {
        // Moving the object instead of deactivating it keeps OnDisable from unsubscribing, so the
        // restore event can still reach it.
        gameObject.transform.position = new Vector3(0, 1000, 0);
    }

    void RestoreButton()
    {
        gameObject.transform.position = _startPosition;
    }
}
