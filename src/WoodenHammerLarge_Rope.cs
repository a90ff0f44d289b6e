/*
 * Turns this object toward target each frame, after Update movement has run.
 */
using UnityEngine;

public class WoodenHammerLarge_Rope : MonoBehaviour {

	public Transform target;

	private void LateUpdate()
	{
		transform.LookAt(target);
	}
}
