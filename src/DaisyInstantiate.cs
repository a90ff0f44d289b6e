/*
 * Spawns the daisy object only for level ids above 20, then removes itself.
 */
using UnityEngine;

public class DaisyInstantiate : MonoBehaviour {
	
	public GameObject daisy;
	
	private void Awake() 
	{
		if (UnitySingleton<GameManager>.Instance.levelId > 20)
		{
			Instantiate(this.daisy);
		}
		
		Destroy(this);
	}
}
