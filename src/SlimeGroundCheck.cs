using UnityEngine;

public class SlimeGroundCheck : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		RaycastHit hit;
		if (Physics.Raycast (transform.position, Vector3.down, out hit, 2f)) {
			hit.collider.gameObject.tag = "IceGround";				// This will change the tag for the ground
		}
	}
}
