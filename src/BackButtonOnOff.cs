/*
 * Hides this object's mesh at Start if any joystick name is reported.
 */
using UnityEngine;

public class BackButtonOnOff : MonoBehaviour 
{
	private void Start()
	{
		if(Input.GetJoystickNames().Length > 0)
		{
			gameObject.GetComponent<MeshRenderer>().enabled	= false;
		}
	}
}
