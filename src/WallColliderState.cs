/*
 * Destroys the _Collider, _Blocker and _Grounder children chosen by the flags during Awake. When
 * no flag is set, it destroys this component instead.
 */
using UnityEngine;
                                                    
public class WallColliderState : MonoBehaviour
{

    public bool hideWallCollider;
    public bool hideBlocker;
    public bool hideGrounder;
    
    void Awake()
    {
        // Each selected child must exist under this transform.
        if (hideWallCollider)
        {
            GameObject go = transform.FindChild("_Collider").gameObject;
            Object.Destroy(go);
        }
        
        if (hideBlocker)
        {
            GameObject go = transform.FindChild("_Blocker").gameObject;
            Object.Destroy(go);
        }  
        
        if (hideGrounder)
        {
            GameObject go = transform.FindChild("_Grounder").gameObject;
            Object.Destroy(go);
        }   
        
        if (!hideWallCollider && !hideBlocker && !hideGrounder)
        {
            Object.Destroy(this);
        }
        
    } 
    
}
