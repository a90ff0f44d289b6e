/*
 * When the scene has any object tagged as a fly-mode trigger, attaches a cloth cape to the
 * character's neck bone, keeps it hidden and still, and instantiates a trail effect. Fly-mode
 * events show the cape and play its flying clip, or hide and stop it, and a character reset hides
 * it. Without such a trigger the component removes itself.
 */
using UnityEngine;

public class ClothCape : MonoBehaviour {
	
	public GameObject clothCape;
	public GameObject trailFX;
	
	private Transform _joint;
	private GameObject _capeObject;
	private SkinnedMeshRenderer _mesh;
	private Animation _animation;

	private void Start() 
	{
		if (GameObject.FindGameObjectsWithTag("FlyModeTrigger").Length > 0) 
		{
			// Digest instantiate
			_capeObject = Instantiate(this.clothCape) as GameObject;
			
			// Search Neck Bone Via Root
			Transform _joint = SearchBone(this.transform, "neck");
			
			// Link Cape to Neck 
			_capeObject.transform.parent = _joint;
			
			// Reset Cape Position
			_capeObject.transform.localPosition = Vector3.zero;
			
			// Find Cape SkinnedMeshRenderer
			_mesh = _capeObject.GetComponentInChildren<SkinnedMeshRenderer>();
			
			// Find Cape Animation
			_animation = _capeObject.animation;
			
			_mesh.renderer.enabled = false;
			
			_animation.Stop();
			
			Instantiate(trailFX);
		}
		else
		{
			Destroy(this);
		}
	}
	
	// register event
	private void OnEnable() 
	{
		FlyModeTrigger.OnFlyMode += this.FlyMode;
		
		GameManager.OnResetCharacter += this.Reset;
	}
	
	private void OnDisable() 
	{
		FlyModeTrigger.OnFlyMode -= this.FlyMode;
		
		GameManager.OnResetCharacter -= this.Reset;
	}
	
	/// <summary>
	/// Depth-first search that checks the node itself before its children in index order. It
	/// returns the first transform whose name matches exactly, or null if none matches.
	/// </summary>
	private Transform SearchBone(Transform target, string name) 
	{
		// Bone Found
		if (target.name == name) 
		{
			return target;
		}
		
		// Recursive Call for Finding Bone
		for (var i = 0; i < target.childCount; i++) 
		{
			var result = SearchBone(target.GetChild(i), name);
			
			if (result != null) 
			{
				return result;
			}
		}
		
		// Not Found
		return null;
	}
	
	private void FlyMode(bool canFly)
	{	
		if (canFly)
		{
			_mesh.renderer.enabled = true;
			_animation.Play("capeFly");
		}
		else
		{
			_mesh.renderer.enabled = false;
			_animation.Stop();
		}
	}
	
	private void Reset()
	{
		_mesh.renderer.enabled = false;
		_animation.Stop();
	}	
}
