using UnityEngine;

public class CheckPointFX : MonoBehaviour {

	bool hasChecked;
	
	//----------- Register Events and Actions -----------//
	void OnEnable () {
		// event
		
		// action
		// CheckPointTrigger - OnActivateCheckPoint
		CheckPointTrigger.OnActivateCheckPoint += ActivateCheckPoint;
	}
	
	//----------- Un-Register Events and Actions -----------//
	void OnDisable () {
		// event
		
		// action
		// CheckPointTrigger - OnActivateCheckPoint
		CheckPointTrigger.OnActivateCheckPoint -= ActivateCheckPoint;
	}
	
	void ActivateCheckPoint (int objectID) {
		if (gameObject.GetInstanceID() == objectID && !hasChecked) {
			gameObject.transform.localScale = new Vector3(2f, 2f, 2f); 
		}
	}
}
