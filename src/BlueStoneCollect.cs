/*
 * Counts a picked-up blue stone on the GameManager and tells listeners whether it came from a
 * three-stone point group. It then hides the mesh and spawns the pickup effect.
 */
using UnityEngine;

public class BlueStoneCollect : Collectibles
{
    public bool trippleCollect;

    public static event System.Action<bool> OnCollectedBlueStone;

    public override void Collected()
    {
        ++UnitySingleton<GameManager>.Instance.blueStoneCount;

        if (OnCollectedBlueStone != null)
        {
            OnCollectedBlueStone(trippleCollect);
        }

        mesh.renderer.enabled = false;
        UnitySingleton<BlueStoneFxManager>.Instance.GetBluestoneFX(transform.position);
    }
}
