/*
 * Singleton holding the menu's button, error and extra-level-unlock clips. Each Play method hands
 * one clip to the AudioManager singleton as an SFX, with the same remaining arguments.
 */
using UnityEngine;

public class MainMenuSFX : UnitySingleton<MainMenuSFX>
{
	public AudioClip buttonSFX;
	public AudioClip buttonErrorSFX;
	public AudioClip extraLevelUnlock;
	private bool muteSFX;
	private bool muteMusic;

	public void PlaySFX()
	{
		// Play SFX
		UnitySingleton<AudioManager>.Instance.PlaySFX(buttonSFX, SoundType.SFX, 1, 1, true);
	}

	public void PlayErrorSfx()
	{
		// Play SFX
		UnitySingleton<AudioManager>.Instance.PlaySFX(buttonErrorSFX, SoundType.SFX, 1, 1, true);	
	}

	public void PlayExtraLevelUnlockSfx()
	{
		// Play SFX
		UnitySingleton<AudioManager>.Instance.PlaySFX(extraLevelUnlock, SoundType.SFX, 1, 1, true);	
	}
}
