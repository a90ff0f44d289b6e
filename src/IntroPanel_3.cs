/*
 * Starts the inherited caption fade-in and timed fade-out when the intro animation raises its
 * third-text event, while this object is enabled.
 */
using UnityEngine;

public class IntroPanel_3 : IntroSubtitlePanel
{
    private void OnEnable()
    {
        IntroAnimationEvents.OnGetThirdText += ThirdText;
    }

    private void OnDisable()
    {
        IntroAnimationEvents.OnGetThirdText -= ThirdText;
    }

    private void ThirdText()
    {
        StartPanelTransition();
    }
}
