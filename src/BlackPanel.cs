/*
 * Dims the menu with a full-screen panel and deepens scene fog in two steps as the menu goes
 * deeper. Default has no dim and the fog end distance read at Awake. First-level screens (options,
 * play, gallery, remove-ad, quit prompt) use step one. Second-level screens (credits, reset,
 * worlds, image and audio galleries) use step two. Each handler picks a panel transition and
 * restarts one fog coroutine toward that step's distance, and the back events undo one step.
 */
using UnityEngine;

public class BlackPanel : MonoBehaviour
{
    private UIPanel _optionsPanel;
    /// <summary>
    /// Fog end distance the scene had on load, restored on return to Default.
    /// </summary>
    private float _startFogEndPosition;
    private Vector3 _safePosition = new Vector3(0, 300f, 0);

	/// <summary>
	/// Fog end distance for first-level screens; second-level screens pull fog closer, to the next
	/// value.
	/// </summary>
	private float _firstStepFogEndPosition = 350f;
	private float _secondStepFogEndPosition = 250f;
	
	private void Awake()
	{
		_optionsPanel = GetComponent<UIPanel>();
        // Bring In Back is the transition FadeOutPanel plays on return to Default, so the panel is
        // parked only when dimming is fully removed.
        EZTransition t = _optionsPanel.GetTransition(UIPanelManager.SHOW_MODE.BringInBack);
        t.AddTransitionEndDelegate(TransitionComplete);

	    // Read in Awake, before any menu event can change the fog, so the scene's own value is
	    // what gets restored.
	    _startFogEndPosition = RenderSettings.fogEndDistance;
	}
	
	private void OnEnable()
	{
		MainMenuGuiManager.OnBackToDefault += FadeOutPanel;
		MainMenuGuiManager.OnBackToOptions += FadeOutPanel2;
		MainMenuGuiManager.OnQuitTheGame += FadeInPanel;
		OptionsButtonControl.OnPressOptionsButton += FadeInPanel;
		CreditsButtonControl.OnPressCreditsButton += FadeInPanel2;
		ResetGameButtonControl.OnPressResetButton += FadeInPanel2;
		NoButtonControl.OnPressNoButton += FadeOutPanel2;
		QuitNoButtonControl.OnPressQuitNoButton += FadeOutPanel;
		RemoveAdButtonControl.OnPressRemoveAdButton +=FadeInPanel;
		GalleryButtonControl.OnPressGalleryButton += FadeInPanel;
		AudioGalleryButtonControl.OnPressAudioGalleryButton += FadeInPanel2;
		ImageGalleryButtonControl.OnPressImageGalleryButton += FadeInPanel2;
		MainMenuGuiManager.OnBackToGallerySelection += FadeOutPanel2;
		PlayButtonControl.OnPressPlayButton += FadeInPanel;
		MainMenuGuiManager.OnBackToWorldSelection += FadeOutPanel2;
		World_1_ButtonControl.OnPressWorld_1_Button += FadeInPanel2;
		World_2_ButtonControl.OnPressWorld_2_Button += FadeInPanel2;
		World_3_ButtonControl.OnPressWorld_3_Button += FadeInPanel2;
		World_4_ButtonControl.OnPressWorld_4_Button += FadeInPanel2;
	}


	
	private void OnDisable()
	{
		MainMenuGuiManager.OnBackToDefault -= FadeOutPanel;
		MainMenuGuiManager.OnBackToOptions -= FadeOutPanel2;
		MainMenuGuiManager.OnQuitTheGame -= FadeInPanel;
		OptionsButtonControl.OnPressOptionsButton -= FadeInPanel;
		CreditsButtonControl.OnPressCreditsButton -= FadeInPanel2;
		ResetGameButtonControl.OnPressResetButton -= FadeInPanel2;
		NoButtonControl.OnPressNoButton -= FadeOutPanel2;
		QuitNoButtonControl.OnPressQuitNoButton -= FadeOutPanel;
		RemoveAdButtonControl.OnPressRemoveAdButton -=FadeInPanel;
		GalleryButtonControl.OnPressGalleryButton -= FadeInPanel;
		AudioGalleryButtonControl.OnPressAudioGalleryButton -= FadeInPanel2;
		ImageGalleryButtonControl.OnPressImageGalleryButton -= FadeInPanel2;
		MainMenuGuiManager.OnBackToGallerySelection -= FadeOutPanel2;
		PlayButtonControl.OnPressPlayButton -= FadeInPanel;
		MainMenuGuiManager.OnBackToWorldSelection -= FadeOutPanel2;
		World_1_ButtonControl.OnPressWorld_1_Button -= FadeInPanel2;
		World_2_ButtonControl.OnPressWorld_2_Button -= FadeInPanel2;
		World_3_ButtonControl.OnPressWorld_3_Button -= FadeInPanel2;
		World_4_ButtonControl.OnPressWorld_4_Button -= FadeInPanel2;
	}
	
	private void Start()
	{
        Vector3 currentPosition = transform.position;
        // Moves only the height to the parking value; x and z keep their scene values until the
        // first return to Default.
        transform.position = new Vector3(currentPosition.x, _safePosition.y, currentPosition.z);
	}

	private void TransitionComplete(EZTransition trans)
	{
		transform.position = _safePosition;
	}
	
	/// <summary>
	/// Default to step one: fog moves from its current value to 350.
	/// </summary>
	private void FadeInPanel()
	{
        _optionsPanel.StartTransition("Bring In Forward");
        StopAllCoroutines();
        StartCoroutine(AnimateFog(_firstStepFogEndPosition));
	}
	
	/// <summary>
	/// Step one to step two: the panel plays Dismiss Forward and fog tightens to 250.
	/// </summary>
	private void FadeInPanel2()
	{
        _optionsPanel.StartTransition("Dismiss Forward");
        StopAllCoroutines();
        StartCoroutine(AnimateFog(_secondStepFogEndPosition));
	}
	
	/// <summary>
	/// Back to Default: StopAllCoroutines cancels any fog animation in progress, so the new one
	/// starts from wherever the fog currently is.
	/// </summary>
	private void FadeOutPanel()
	{
        _optionsPanel.StartTransition("Bring In Back");
        StopAllCoroutines();
        StartCoroutine(AnimateFog(_startFogEndPosition));
	}
	
	/// <summary>
	/// Step two back to step one: fog returns to 350.
	/// </summary>
	private void FadeOutPanel2()
	{
        _optionsPanel.StartTransition("Dismiss Back");
        StopAllCoroutines();
        StartCoroutine(AnimateFog(_firstStepFogEndPosition));
	}

    /// <summary>
    /// Eases RenderSettings.fogEndDistance from its value at the start to the target over about 0.4
    /// seconds.
    /// </summary>
    private System.Collections.IEnumerator AnimateFog(float desiredPosition)
    {
        float _t = 0f;
        float _currentFogPosition = RenderSettings.fogEndDistance;
        while (_t < 1f)
        {
            // t grows by 2.5 per second, so t reaches 1 after 0.4 s; at 60 fps that is about 0.042
            // per frame, or 24 frames.
            _t += Time.deltaTime * 2.5f;
            // Mathf.Lerp clamps t to 1, so the frame that takes t past 1 still lands exactly on
            // the target.
            RenderSettings.fogEndDistance = Mathf.Lerp(_currentFogPosition, desiredPosition, _t);
            yield return null;
        }
    }
}
