/*
 * Turns named method calls into static events that the subtitle panels and the story-end listener
 * subscribe to. Nothing here calls the private senders; they are reached by name, as Unity
 * animation events are, so each name must be kept exactly as spelled. Each sender checks for null
 * because raising an event with no subscribers would throw.
 */
using UnityEngine;

public class IntroAnimationEvents : MonoBehaviour 
{
	public static event System.Action OnGetFirstText;

	public static event System.Action OnGetSecondText;

	public static event System.Action OnGetThirdText;

	public static event System.Action OnGetFourthText;

	public static event System.Action OnEndOfStory;

	private void SendFirstEvent()
	{
		if(OnGetFirstText != null)
		{
			OnGetFirstText();
		}
	}

	private void SendSecondtEvent()
	{
		if(OnGetSecondText != null)
		{
			OnGetSecondText();
		}
	}

	private void SendThirdtEvent()
	{
		if(OnGetThirdText != null)
		{
			OnGetThirdText();
		}
	}

	private void SendFourthtEvent()
	{
		if(OnGetFourthText != null)
		{
			OnGetFourthText();
		}
	}

	private void LoadFirstLevel()
	{
		if(OnEndOfStory != null)
		{
			OnEndOfStory();
		}
	}
}
