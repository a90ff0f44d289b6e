/*
 * Runs the overridable BreakEffects once when the player touches the trigger while canHit is set,
 * and Reset restores the piece's collider and renderer.
 */
using UnityEngine;

public class BreakableObject : MonoBehaviour {

	public AudioClip breakSFX;
	[HideInInspector]
	public bool canHit;
	[HideInInspector]
	public GameObject collisionSurface;
	[HideInInspector]
	public BoxCollider boxCollider;
	
	void Awake () {
		if (!transform.parent) {
			Debug.Log("Please Put this Trigger in a Group!!!");
		}
		else if (transform.parent.childCount == 1) {
			Debug.LogError("Please add a breakableMEsh into this Group!!!");
		}
		else {
			// Uses the first MeshRenderer found from the parent down as the breakable surface;
			// boxCollider is null unless that object's collider is a BoxCollider.
			collisionSurface = transform.parent.gameObject.GetComponentInChildren<MeshRenderer>().gameObject;
			boxCollider = collisionSurface.collider as BoxCollider;
		}
	}

	void OnTriggerEnter (Collider col) {
		if (col.CompareTag("Player") && canHit) {
			 BreakEffects();
			canHit = false;
		}
	}

	/// <summary>
	/// Catches a player who is already inside the trigger when canHit turns true, which
	/// OnTriggerEnter would miss.
	/// </summary>
	void OnTriggerStay(Collider col) {
		if (canHit && col.CompareTag("Player")) {
			 BreakEffects();
			canHit = false;
		}
	}

	public virtual void BreakEffects () {}

	public void Reset() {
		boxCollider.enabled = true;
		//get the mesh that is assigned to the element
		collisionSurface.renderer.enabled = true;
		canHit = false;
	}
}
