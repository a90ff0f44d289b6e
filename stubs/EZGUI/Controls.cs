// Stand-in for the EZ GUI library's controls (IUIObject, POINTER_INFO, UIButton, UIStateToggleBtn, list items,
// UIScrollList): a control collects input delegates and OnInput hands a pointer event to them. There is no
// pointer ray here: the host (or a test, or UIGamepadManager) taps a control by calling OnInput with
// new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP } (PRESS with active = true, then RELEASE, for a held button).
using UnityEngine;

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public struct POINTER_INFO
{
	// MOVE_ON: the pointer entered the control; MOVE_OFF: it left; RELEASE_OFF: released outside it.
	public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, MOVE_ON, MOVE_OFF, RELEASE_OFF }
	public int id;
	public INPUT_EVENT evt;
	public bool active;	// the pointer is still held down

	public void Reset(int actID)
	{
		this = default(POINTER_INFO);
		id = actID;
	}
}

public interface IUIObject
{
	void AddInputDelegate(EZInputDelegate del);
	void OnInput(POINTER_INFO ptr);
	GameObject gameObject { get; }
}

public interface IUIListObject : IUIObject
{
}

public class EZAnimation
{
	public enum EASING_TYPE { QuadIn }
}

public class AutoSpriteBase : MonoBehaviour
{
}

public class AutoSpriteControlBase : AutoSpriteBase, IUIObject
{
	EZInputDelegate inputDelegates;

	public void AddInputDelegate(EZInputDelegate del)
	{
		inputDelegates += del;
	}

	public virtual void OnInput(POINTER_INFO ptr)
	{
		if (inputDelegates != null)
			inputDelegates(ref ptr);
	}

	// A clone starts with no delegates: its own scripts add theirs.
	internal override void ResetCopy()
	{
		base.ResetCopy();
		inputDelegates = null;
	}
}

public class UIButton : AutoSpriteControlBase
{
	public enum CONTROL_STATE { NORMAL, HOVER, ACTIVE }
	public bool repeat;
	public AudioSource soundOnClick;
	CONTROL_STATE controlState;

	public CONTROL_STATE ControlState { get { return controlState; } }

	public virtual void SetControlState(CONTROL_STATE s)
	{
		controlState = s;
	}

	// A tap plays the click sound, then the delegates hear it.
	public override void OnInput(POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && soundOnClick != null)
			soundOnClick.PlayOneShot(soundOnClick.clip);
		base.OnInput(ptr);
	}
}

// The host names the states in order (e.g. { "MusicOn", "MusicOff" }). A tap first reaches the delegates, which
// see the state the player tapped (and may set one), then the button moves on to the next state.
public class UIStateToggleBtn : AutoSpriteControlBase
{
	public string[] states = new string[0];
	int state;

	public string StateName { get { return state >= 0 && state < states.Length ? states[state] : null; } }

	public void SetToggleState(int s)
	{
		state = s;
	}

	public override void OnInput(POINTER_INFO ptr)
	{
		base.OnInput(ptr);
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && states.Length > 0)
			state = (state + 1) % states.Length;
	}
}

public class UIListItem : UIButton, IUIListObject
{
	public int Index { get; set; }
}

public class UIListButton : UIListItem
{
}

// The list's items are the UIListItems on its children, in child order; GetItem numbers them.
public class UIScrollList : MonoBehaviour
{
	public enum ORIENTATION { HORIZONTAL, VERTICAL }
	public ORIENTATION orientation;
	IUIListObject scrolledTo;

	public IUIListObject ScrolledTo { get { return scrolledTo; } }

	public IUIListObject GetItem(int index)
	{
		int n = 0;
		UIListItem found = null;
		foreach (Transform child in transform) {
			UIListItem item = child.GetComponent<UIListItem>();
			if (item == null)
				continue;
			item.Index = n;
			if (n++ == index)
				found = item;
		}
		return found;
	}

	public void ScrollToItem(IUIListObject item, float scrollTime, EZAnimation.EASING_TYPE easing)
	{
		scrolledTo = item;
	}
}
