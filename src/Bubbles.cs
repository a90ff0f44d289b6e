using UnityEngine;

public class Bubbles : MonoBehaviour
{
	public GameObject bubbleTrail;

	private void Start()
	{
		// Only spawn bubbles while we have a swim mode in the scene.
		if(GameObject.FindGameObjectsWithTag("SwimModeTrigger").Length > 0)
		{
			Instantiate(bubbleTrail);
		}

		// Remove this component
		Destroy(this);
	}
}
