/*
 * Plays a star panel's "Bring In Forward" transition when Objectives_GUI_Instantiate announces
 * this object. When that transition ends, it plays the sound effect at the pitch sent with the
 * announcement and starts a child particle system. The pitch is held in a field between the two
 * steps.
 */
using UnityEngine;

public class StarPanel : MonoBehaviour
{
    public AudioClip sfx;
    private UIPanel _starPanel;
    private float _pitch;


    void Awake()
    {
        _starPanel = GetComponent<UIPanel>();

        EZTransition _trans =
            _starPanel.GetTransition(UIPanelManager.SHOW_MODE.BringInForward);
        // The end delegate is registered once, on the transition object for BringInForward mode.
        _trans.AddTransitionEndDelegate(TransitionComplete);
    }

    void OnEnable()
    {
        Objectives_GUI_Instantiate.OnAnimateStartPanel += AnimatePanel;
    }

    void OnDisable()
    {
        Objectives_GUI_Instantiate.OnAnimateStartPanel -= AnimatePanel;
    }


    private void AnimatePanel(GameObject starObject,float pitch)
    {
        // The event reaches every subscribed panel; only the one whose object was passed reacts.
        if(starObject==gameObject)
        {
            _starPanel.StartTransition("Bring In Forward");
            _pitch = pitch;
        }
    }

    private void TransitionComplete(EZTransition _trans)
    {
        UnitySingleton<AudioManager>.Instance.PlaySFX(sfx, SoundType.SFX, 1, _pitch, true);
        // Takes the first ParticleSystem found on this object or its children.
        ParticleSystem _particle=GetComponentInChildren<ParticleSystem>();
        _particle.Play();
    }
}
