/*
 * Staggers trap timing. When overrideTimeOffset is set, each TrapSpikesAnimator found under the
 * children returned for the parent gets newTimeOffset times its list index. For example, 0.5 gives
 * 0, 0.5 and 1.0.
 */
using UnityEngine;
using System.Collections.Generic;

public class OverrideMultipleTrapMove : MonoBehaviour
{
    public bool overrideTimeOffset;
    public float newTimeOffset;

    void Awake()
    {
        if (overrideTimeOffset)
        {
            Transform[] allTraps = GetChildExtension.GetChildsByName(transform.parent);

            List<TrapSpikesAnimator> allTrapsScripts = new List<TrapSpikesAnimator>();

            for (var i = 0; i < allTraps.Length; i++)
            {
                if (allTraps[i].GetComponentInChildren<TrapSpikesAnimator>())
                    allTrapsScripts.Add(allTraps[i].GetComponentInChildren<TrapSpikesAnimator>());
            }

            for (int i = 0; i < allTrapsScripts.Count; i++)
            {
                allTrapsScripts[i].timeOffset = newTimeOffset * i;
            }
        }
    }
}
