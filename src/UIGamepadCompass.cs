/*
 * Holds one UI element's gamepad neighbours and works out where a direction press moves focus.
 * GetNext first steps through a UIScrollList on this object along its orientation, then uses the
 * up, down, left and right links, then defers to the parent compass found in Start. When it
 * reaches another compass through a link, it asks that compass, through MirrorSender, to point
 * back.
 */
using UnityEngine;

public class UIGamepadCompass : MonoBehaviour
{
	public GameObject nextUp = null; 		
	public GameObject nextLeft = null; 		
	public GameObject nextRight = null; 		
	public GameObject nextDown = null;
	public bool startHovered = false;
	public string hotkey;
	
	private UIGamepadCompass _parentCompass = null;
	public UIGamepadCompass parentCompass
	{
		get { return _parentCompass; }
		set { _parentCompass = value; }
	}
	
	private UIScrollList _scrollList = null;
	public UIScrollList scrollList
	{
		get { return _scrollList; }
		set { _scrollList = value; }
	}
	
	bool isListItem = false;
	
	/// <summary>
	/// Arriving by DOWN sets this compass's nextUp to the sender, and likewise for each direction,
	/// so the reverse press returns there. List items keep their links, and so does every compass
	/// when the manager's mirrorCompasses is off.
	/// </summary>
	public virtual void MirrorSender( GameObject sendingObject, UIGamepadManager.GAMEPAD_DIRECTION sendingDirection )
	{
		if (!isListItem && UIGamepadManager.instance.mirrorCompasses)
		{
			switch (sendingDirection)
			{
				case UIGamepadManager.GAMEPAD_DIRECTION.DOWN: nextUp = sendingObject;	break;
				case UIGamepadManager.GAMEPAD_DIRECTION.UP: nextDown = sendingObject;	break;
				case UIGamepadManager.GAMEPAD_DIRECTION.LEFT: nextRight = sendingObject;	break;
				case UIGamepadManager.GAMEPAD_DIRECTION.RIGHT: nextLeft = sendingObject;	break;
			}
		}
	}
	
	private GameObject GetNextListItem(int dir)
	{
		if (scrollList != null) 
		{
			UIGamepadManager.UIGamepadInfo info = UIGamepadManager.instance.GetUIGamepadInfo(gameObject);
			// Steps from the last hovered list button's Index by dir, which is +1 or -1. When
			// GetItem returns null, this returns null too.
			IUIListObject nextItem = scrollList.GetItem(info.lastHoveredListButton.Index + dir);
			if (nextItem != null) 
			{
				return nextItem.gameObject;
			}
		}
		return null;
	}
	
	public GameObject GetNext ( UIGamepadManager.GAMEPAD_DIRECTION dir )
	{
		GameObject returnObject = null;
		
		if (scrollList != null)
		{
			if (scrollList.orientation == UIScrollList.ORIENTATION.HORIZONTAL)
			{
				if (dir == UIGamepadManager.GAMEPAD_DIRECTION.RIGHT) {
					returnObject = GetNextListItem(1);
				} else if (dir == UIGamepadManager.GAMEPAD_DIRECTION.LEFT) {
					returnObject = GetNextListItem(-1);
				}
			}
			
			if (scrollList.orientation == UIScrollList.ORIENTATION.VERTICAL)
			{
				if (dir == UIGamepadManager.GAMEPAD_DIRECTION.UP) {
					returnObject = GetNextListItem(-1);
				} else if (dir == UIGamepadManager.GAMEPAD_DIRECTION.DOWN) {
					returnObject = GetNextListItem(1);
				}
			}
			
		}
		
		// A result taken from the list is not mirrored, so list neighbours never have their links
		// rewritten.
		bool isMirror = false;
		if (returnObject != null) { isMirror = true; }
		
		if (returnObject == null)
		{
			switch (dir)
			{
				case UIGamepadManager.GAMEPAD_DIRECTION.UP: returnObject = nextUp; break;  			// assigned via the Editor 
				case UIGamepadManager.GAMEPAD_DIRECTION.DOWN: returnObject = nextDown; break;			// assigned via the Editor 
				case UIGamepadManager.GAMEPAD_DIRECTION.LEFT: returnObject = nextLeft; break;			// assigned via the Editor 
				case UIGamepadManager.GAMEPAD_DIRECTION.RIGHT: returnObject = nextRight; break;			// assigned via the Editor 
			}
		}
		
		// When nothing is found here, the same direction passes up the parent chain until a
		// compass with no parent.
		if ((returnObject == null)&&(parentCompass != null)) { 
			return parentCompass.GetNext(dir); 
		}
		else
		{
			if ((returnObject != null)&&(!isMirror)) {
				UIGamepadCompass nextCompass = returnObject.GetComponent<UIGamepadCompass>();
				if (nextCompass != null) { nextCompass.MirrorSender( gameObject, dir ); }
			} 
		}
		
		return returnObject;
	}
	
	void Start ()
	{
		scrollList = this.gameObject.GetComponent<UIScrollList>();
		isListItem = (null == this.gameObject.GetComponent<UIListItem>()) ? false : true;
		
		Transform parentObject = this.gameObject.transform.parent;
		
		// If there is a UIGamepadCompass's in the parent / grandparent up the hierarchy - assign it as the parent UIGamepadCompass
		if (parentObject != null)
		{
			parentCompass = parentObject.gameObject.GetComponent<UIGamepadCompass>();
			
			if (parentCompass == null)
			{
				Transform grandParentObject = parentObject.parent;
				if (grandParentObject != null)
				{
					parentCompass = grandParentObject.gameObject.GetComponent<UIGamepadCompass>();
				}
			}
		}
		
		if (hotkey.Length > 0)
		{
			// A non-empty hotkey registers this object's AutoSpriteControlBase with the manager.
			UIGamepadManager.instance.RegisterHotkey(hotkey, gameObject.GetComponent<AutoSpriteControlBase>());
		}
		
		if (startHovered)
		{
			// Puts gamepad focus here at start.
			UIGamepadManager.instance.HoverFocusTo(gameObject);
		}
	}
}
