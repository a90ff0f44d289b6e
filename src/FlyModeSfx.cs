/*
 * Plays the assigned clip through the audio manager each time fly mode is switched on; switching
 * it off plays nothing.
 */
using UnityEngine;

public class FlyModeSfx : MonoBehaviour {
	
	public AudioClip _sfx;
	
	// register event
	private void OnEnable() 
	{
		FlyModeTrigger.OnFlyMode += this.FlyMode;
	}
	
	private void OnDisable() 
	{
		FlyModeTrigger.OnFlyMode -= this.FlyMode;
	}
	
	private void FlyMode(bool canFly)
	{
		if (canFly)
		{
			UnitySingleton<AudioManager>.Instance.PlaySFX(_sfx, SoundType.SFX, 0.15f, 1f, true);
		}
	}
}
