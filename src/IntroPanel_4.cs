/*
 * Starts the inherited caption fade-in and timed fade-out when the intro animation raises its
 * fourth-text event, while this object is enabled.
 */
using UnityEngine;

public class IntroPanel_4 : IntroSubtitlePanel
{
    private void OnEnable()
    {
        IntroAnimationEvents.OnGetFourthText += FourthText;
    }

    private void OnDisable()
    {
        IntroAnimationEvents.OnGetFourthText -= FourthText;
    }

    private void FourthText()
    {
        StartPanelTransition();
    }
}
