// Stand-in for the EZ GUI library's panels (UIPanelBase, UIPanel, EZTransition, UIPanelManager.SHOW_MODE):
// a panel has four transitions, by name and in SHOW_MODE order: "Bring In Forward", "Bring In Back",
// "Dismiss Forward", "Dismiss Back". StartTransition plays one for transitionDuration seconds of unscaled time
// (the pause menu runs at timeScale 0), then calls that transition's end delegates. Starting another transition
// cuts the running one short without its end delegates. The panel's GameObject stays active: the game parks
// dismissed panels off screen in the end delegates and keeps listening to events.
// What a transition does to a panel is the game's design (some panels come in with a "Dismiss" transition), so
// the host reads LastTransition; IsShown follows the names ("Bring In ..." shows).
using UnityEngine;

public class UIPanelManager : MonoBehaviour
{
	public enum SHOW_MODE { BringInForward, BringInBack, DismissForward, DismissBack }
}

public class EZTransition
{
	public delegate void OnTransitionEndDelegate(EZTransition transition);
	public readonly string name;
	OnTransitionEndDelegate endDelegates;

	internal EZTransition(string name)
	{
		this.name = name;
	}

	public void AddTransitionEndDelegate(OnTransitionEndDelegate del)
	{
		endDelegates += del;
	}

	internal void End()
	{
		if (endDelegates != null)
			endDelegates(this);
	}
}

public class UIPanelBase : MonoBehaviour
{
	static readonly string[] names = { "Bring In Forward", "Bring In Back", "Dismiss Forward", "Dismiss Back" };
	public float transitionDuration = 0.5f;
	EZTransition[] transitions;
	EZTransition running;
	float endTime;
	string lastTransition;

	public string LastTransition { get { return lastTransition; } }
	public bool IsShown { get { return lastTransition != null && lastTransition.StartsWith("Bring In"); } }
	public bool IsTransitioning { get { return running != null; } }

	// Made on first use (other scripts' Awake asks for them); a clone makes its own, with its own delegates.
	EZTransition[] Transitions
	{
		get {
			if (transitions == null) {
				transitions = new EZTransition[names.Length];
				for (int i = 0; i < names.Length; i++)
					transitions[i] = new EZTransition(names[i]);
			}
			return transitions;
		}
	}

	internal override void ResetCopy()
	{
		base.ResetCopy();
		transitions = null;
		running = null;
	}

	public EZTransition GetTransition(int index)
	{
		return Transitions[index];
	}

	public EZTransition GetTransition(UIPanelManager.SHOW_MODE transition)
	{
		return Transitions[(int)transition];
	}

	public virtual void StartTransition(string transName)
	{
		int i = System.Array.IndexOf(names, transName);
		if (i < 0) {
			Debug.LogError("UIPanel " + name + ": no transition named " + transName);
			return;
		}
		running = Transitions[i];
		lastTransition = transName;
		endTime = Time.realtimeSinceStartup + transitionDuration;
	}

	protected virtual void Update()
	{
		if (running != null && Time.realtimeSinceStartup >= endTime) {
			EZTransition ended = running;
			running = null;
			ended.End();
		}
	}
}

public class UIPanel : UIPanelBase
{
}
