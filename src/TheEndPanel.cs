/*
 * Plays the end-of-game panel's Bring In Back transition whenever the end animation raises its
 * bring-in event, while this object is enabled.
 */
using UnityEngine;

public class TheEndPanel : MonoBehaviour
{
    private UIPanel _panel;

    private void Awake()
    {
        _panel = GetComponent<UIPanel>();
    }

    private void OnEnable()
    {
        TheEndAnimationEvents.OnBringInPanel += PanelBringInBack;
    }

    private void OnDisable()
    {
        TheEndAnimationEvents.OnBringInPanel -= PanelBringInBack;
    }

    private void PanelBringInBack()
    {
        _panel.StartTransition("Bring In Back");
    }
}
