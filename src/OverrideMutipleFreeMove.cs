/*
 * Pushes shared settings onto the FreeMove and FreeRotation components of the parent's children,
 * keeping only the children that have children of their own. Time offsets are staggered by index
 * in that filtered list, so newTimeOffset 0.3 gives 0, 0.3 and 0.6. Curves apply to both component
 * types. Speed is overridden only on FreeMove.
 */
using UnityEngine;
using System.Collections.Generic;

public class OverrideMutipleFreeMove : MonoBehaviour
{
    public bool overrideTimeOffset;
    public bool overrideAnimationCurve;
    public bool overrideSpeed;
    
    public float newTimeOffset;
    public AnimationCurve newAnimationCurve;
    public float newSpeed;

    /// <summary>
    /// Runs in Start, so the overrides are written after the Awake calls of objects present at
    /// load.
    /// </summary>
    void Start()
    {
        if (overrideTimeOffset || overrideAnimationCurve || overrideSpeed)
        {
            List<GameObject> children = new List<GameObject>();
            Transform parentTransform = transform.parent;
            Transform[] allTraps = GetChildExtension.GetChildsByName(parentTransform);
            
            // Kept entries are compacted into children, so index i below counts only the kept
            // children.
            for (int c = 0; c < parentTransform.childCount; c++)
            {
                if (allTraps[c].childCount > 0)   // only get those with childs - avoid using parent itself
                    children.Add(allTraps[c].gameObject);
            }

            for (int i = 0; i < children.Count; i++)
            {
                FreeMove[] fm = children[i].GetComponents<FreeMove>();
                FreeRotation[] fr = children[i].GetComponents<FreeRotation>();
                
                foreach (FreeMove f in fm)
                {
                    if (overrideTimeOffset)
                    {
                        f.timeOffset = newTimeOffset * i;
                    }

                    if (overrideAnimationCurve)
                    {
                        // Every component receives the same AnimationCurve reference.
                        f.animationCurve = newAnimationCurve;
                    }

                    if (overrideSpeed)
                    {
                        f.speed = newSpeed;
                    }
                }
                
                foreach (FreeRotation f in fr)
                {
                    if (overrideTimeOffset)
                    {
                        f.timeOffset = newTimeOffset * i;
                    }

                    if (overrideAnimationCurve)
                    {
                        f.animationCurve = newAnimationCurve;
                    }
                }
            }
        }
    }
}
