/*
 * When forceToCollide is set, turns the MeshCollider from a trigger into a solid collider once the
 * player enters it, and makes it a trigger again on character reset.
 */
using UnityEngine;

public class SpikedGroundCollider : MonoBehaviour {
	
	public bool forceToCollide;	
	
	private MeshCollider _meshCollider;
	
	private void Awake ()
	{
		_meshCollider = gameObject.GetComponent<MeshCollider>();
	}
	
	private void OnEnable ()
	{
		GameManager.OnResetCharacter += Reset;
	}

	private void OnDisable ()
	{
		GameManager.OnResetCharacter -= Reset;
	}
	
	private void OnTriggerEnter (Collider col)
	{
		if (forceToCollide)
		{
			if (col.CompareTag("Player"))
			{
				_meshCollider.isTrigger = false;
			}
		}
	}
	
	private void Reset ()
	{
		if (forceToCollide)
			_meshCollider.isTrigger = true;
	}
}
