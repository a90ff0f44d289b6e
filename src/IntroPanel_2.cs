/*
 * Starts the inherited caption fade-in and timed fade-out when the intro animation raises its
 * second-text event, while this object is enabled.
 */
using UnityEngine;

public class IntroPanel_2 : IntroSubtitlePanel
{
    private void OnEnable()
    {
        IntroAnimationEvents.OnGetSecondText += SecondText;
    }

    private void OnDisable()
    {
        IntroAnimationEvents.OnGetSecondText -= SecondText;
    }

    private void SecondText()
    {
        StartPanelTransition();
    }
}
