/*
 * Starts the inherited subtitle panel transition when the intro raises its first text event.
 */
using UnityEngine;

public class IntroPanel_1 : IntroSubtitlePanel 
{
	private void OnEnable()
	{
		IntroAnimationEvents.OnGetFirstText += FirstText;
	}

	private void OnDisable()
	{
		IntroAnimationEvents.OnGetFirstText -= FirstText;
	}

	private void FirstText()
	{
		StartPanelTransition();
	}
}
