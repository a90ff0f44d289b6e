/*
 * Counts a collected medallion on the GameManager and notifies listeners. It then hides the mesh
 * and spawns the pickup effect at its position.
 */
using UnityEngine;

public class MedallionCollect : Collectibles 
{
    public static event System.Action OnCollectedMedallion;
    
    public override void Collected()
    {
		++UnitySingleton<GameManager>.Instance.medallionCount;
        
        if (OnCollectedMedallion != null)
        {
            OnCollectedMedallion();
        }
        
        mesh.renderer.enabled = false;
        UnitySingleton<MedallionFxManager>.Instance.GetMedallionFX(transform.position);
    }
}
