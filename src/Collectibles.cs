/*
 * Base for pickups. On the first player trigger it marks itself collected and calls the subclass's
 * Collected. Player death blocks collection, and a character reset shows the mesh again and makes
 * it collectable.
 */
using UnityEngine;

public class Collectibles : MonoBehaviour 
{
    public GameObject mesh;
    public Transform lightProbeAnchor;
    public bool hasCollected;
    public bool canCollect = true;

    void Start()
    {
        // Needs a parent group that holds a child named _LightProbeAnchor. Otherwise only an error
        // is logged and lightProbeAnchor keeps its current value.
        if (!transform.parent)
        {
            Debug.LogError("Please Add this Collectible Object in to a <<Group>>");
        }
        else if (!transform.parent.FindChild("_LightProbeAnchor"))
        {
            Debug.LogError("Please Create a <<LightProbeAnchor>> Object");
        }
        else
        {
            lightProbeAnchor = transform.parent.FindChild("_LightProbeAnchor");
        }


        if (mesh.renderer.useLightProbes)
        {
            mesh.renderer.lightProbeAnchor = lightProbeAnchor;
        }
    }
	
    void OnEnable()
    {
        GameManager.OnResetCharacter += Reset;
		DeathTrigger.OnPlayerIsDead += Dead;
    }
    
    void OnDisable()
    {
		GameManager.OnResetCharacter -= Reset;
		DeathTrigger.OnPlayerIsDead -= Dead;
    }

    void OnTriggerEnter(Collider col)
	{
		// hasCollected prevents repeat pickups while the player stays inside the trigger.
		if (col.CompareTag("Player") && !hasCollected && canCollect)
		{
		    hasCollected = true;
		    Collected();
		}
	}

    public virtual void Collected()
    {
    }

    void Reset ()
    {
        if (!mesh.renderer.enabled)
        {
            mesh.renderer.enabled = true;
        }
        
        hasCollected = false;
        canCollect = true;
    }
	
	void Dead ()
	{
		canCollect = false;
	}
}
