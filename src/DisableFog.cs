/*
 * Turns global fog off while this camera renders and restores the previous setting afterward.
 */
using UnityEngine;

public class DisableFog : MonoBehaviour
{
	bool revertFogState;
	 
	void OnPreRender()
	{
		revertFogState = RenderSettings.fog;
		RenderSettings.fog = false;
	}
	void OnPostRender()
	{
		RenderSettings.fog = revertFogState;
	}
}
