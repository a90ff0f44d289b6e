/*
 * After the first frame ends, gives every light-probe renderer under the parent that has no anchor
 * this object's transform as its anchor; renderers that already have an anchor are left alone.
 */
using UnityEngine;
using System.Collections;

public class ForceToFindLightProbeAnchor : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(ForceToFindAcnchor());
    }

    private IEnumerator ForceToFindAcnchor()
    {
        yield return new WaitForEndOfFrame();
        MeshRenderer[] _meshRenderer = transform.parent.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer mr in _meshRenderer)
        {
            if (mr.useLightProbes && mr.lightProbeAnchor == null)
            {
                mr.lightProbeAnchor = transform;
            }
        }
    }
}
