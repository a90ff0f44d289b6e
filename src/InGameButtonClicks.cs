using UnityEngine;

public class InGameButtonClicks : UnitySingleton<InGameButtonClicks>
{
	public AudioClip buttonSfx;

	public void PlayButtonSfx()
	{
		// Audio is not slowed by Time.timeScale, so the click also sounds while the game is paused.
		UnitySingleton<AudioManager>.Instance.PlaySFX(buttonSfx, SoundType.SFX, 1, 1, true);
	}
}
