using UnityEngine; 
using System.Collections;
using System.Collections.Generic;

public class UIGamepadManager : MonoBehaviour 
{
    ///////////////////////////////////////////////////////////////////////
    /////////////////////////// PUBLIC ATTRIBUTES /////////////////////////
    ///////////////////////////////////////////////////////////////////////
    #region PUBLIC ATTRIBUTES
    //The amount of seconds in between automatic button clicks when you continuously tilt the gamepad stick in one direction
    public float scrollTimeThreshold = 0.5f;    //(in seconds) 

    //Which button on the gamepad should be used to trigger a click on the current selected UIButton?)
    private List<HotkeyInfo> hotkeys;

    //Whether or not gamepad moving UIScrollList should be reflected in its mirror list. 
    public bool mirrorCompasses = true;

    //How long will it take for UIScrollList to reach its gamepad-selected position
    public float listEaseTime = 0.25f;

    public EZAnimation.EASING_TYPE listEaseType = EZAnimation.EASING_TYPE.QuadIn;

    public float invokeDelayOnTap = 0f;

    #endregion ///////////////////////////////////////////////////////////

    ////////////////////////////////////////////////////////////////////////
    /////////////////////////// PRIVATE ATTRIBUTES /////////////////////////
    ////////////////////////////////////////////////////////////////////////
    #region private attributes

    private bool useGamepad;            //Will input be taken from the gamepad or the mouse cursor (based on when the last active input was?)
    private float deadzone = 0.65f;     //The radii of the deadzone on the gamepad thumbstick
    private bool gamepadAvailable;      //Whether a gamepad could be found
    private bool useGamepadIfAvailable = true;

    private UIManager uiManager;

    private AutoSpriteControlBase activeControl;
    private AutoSpriteControlBase pressedControl;   //The control Fire1 went down on
    private UIGamepadCompass activeCompass;

    private GameObject firstHoverObject;

    private Dictionary<int, UIGamepadInfo> infoDict;
#endregion

    #region Data Structures
    static UIGamepadManager s_Instance;
    public static UIGamepadManager instance
    {
        get 
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(UIGamepadManager)) as UIGamepadManager;
                if(s_Instance == null && Application.isEditor)
                    Debug.LogError("Could not locate a UIGampadManager object. You should have exactly one UIGampadManager in the scene.");
            }

            return s_Instance;
        }
    }

    public static bool Exists()
    {
        if(s_Instance == null)
        {
            s_Instance = FindObjectOfType(typeof(UIGamepadManager)) as UIGamepadManager;
        }

        return s_Instance != null;
    }

    public enum GAMEPAD_DIRECTION
    {
        UP = 0, 
        DOWN, 
        LEFT,
        RIGHT,
        NONE
    }
    public class UIGamepadInfo
    {
        public UIListItem lastHoveredListButton = null;
    }

    public class HotkeyInfo
    {
        public string       trigger;
        public AutoSpriteControlBase control;

        public HotkeyInfo(string theTrigger, AutoSpriteControlBase theControl)
        {
            trigger = theTrigger;
            control = theControl;
        }
    }
    #endregion

    //----------------------------------------------------------------------
    #region Main methods

    void Awake()
    {
        hotkeys             = new List<HotkeyInfo>();
        ptr = new POINTER_INFO();

        //see if there is a gamepad attached
        gamepadAvailable = Input.GetJoystickNames().Length > 0 ? true : false;

        //Clear the isGamepad variable to false just in case some button has left it as true
        if(useGamepadIfAvailable)
            useGamepad = gamepadAvailable;
        else
            useGamepad = false;

        //Set the scroll time threshold so we can change it
        scrollTimeThresholdVertical   = scrollTimeThreshold;
        scrollTimeThresholdHorizontal = scrollTimeThreshold;

        //Init the infoDict
        infoDict = new Dictionary<int, UIGamepadInfo>();
    }
    void Start()
    {
        uiManager = gameObject.GetComponent<UIManager>();
    }
    void OnDestroy()
    {
        s_Instance = null;
    }

    public void RegisterHotkey(string theTrigger, AutoSpriteControlBase theControl)
    {
        hotkeys.Add(new HotkeyInfo(theTrigger, theControl));
    }

    public bool GetIfUsingGamepad()
    {
        return useGamepad;
    }

    public UIGamepadInfo GetUIGamepadInfo(GameObject theGO)
    {
        //If we don't have the GO registered in our dict, add it.
        if(!infoDict.ContainsKey(theGO.GetInstanceID()))
        {
            infoDict.Add(theGO.GetInstanceID(), new UIGamepadInfo());
        }

         return infoDict[theGO.GetInstanceID()];
    }
#endregion

    //----------------------------------------------------------------------
    #region Gamepad only methods

    void RemoveHoverFrom(AutoSpriteControlBase unfocusedControl)
    {
        if(unfocusedControl == null)
            return;

        ptr.Reset(0);
        ptr.evt = POINTER_INFO.INPUT_EVENT.MOVE_OFF;
        unfocusedControl.OnInput(ptr);
    }

    public void HoverFocusTo(GameObject focusObject)
    {
        if(firstHoverObject == null)
            firstHoverObject = focusObject;

        if (!useGamepad)
            return;

        if (focusObject == null)
            return;

        //By ignoring clicks on inactive controls, we allow the active control to be passed back to the UIManager
        if(!focusObject.activeSelf)
        {
            focusObject.SetActive(true);
            return;
        }

        AutoSpriteControlBase oldControl = activeControl;
        AutoSpriteControlBase control    = focusObject.GetComponent<AutoSpriteControlBase>();

        //if we're not looking at an autosprite control, we look for a UIList and its child
        if (control == null)
        {
            UIScrollList list = focusObject.GetComponent<UIScrollList>();
                
            if (list != null)
            {
                UIGamepadInfo info = GetUIGamepadInfo(focusObject);

                IUIListObject iuiObject = list.GetItem(0);
                
                //if previously stored control is still valid, go with it
                if (info.lastHoveredListButton != null)
                {
                    control = info.lastHoveredListButton;

                    control.gameObject.SetActive(true);
                }
                //otherwise try to grab the first object
                else if (iuiObject is AutoSpriteControlBase)
                {
                    control = (AutoSpriteControlBase)iuiObject;
                    control.gameObject.SetActive(true);
                }
                else
                {
                    Debug.Log("Unsupported List content hit in UIGamepadManager");
                    return;
                }
            }
            
            
        }

        //we're only going to support button selection at the moment
        if (control == null)
        {
            Debug.LogError("UIGamepadManager unsupported UIGamepadManager control hit");
            return;
        }

        //do the hover event


        ptr.Reset(0);
        ptr.evt = POINTER_INFO.INPUT_EVENT.MOVE_ON;
        
        control.OnInput(ptr); 

        activeControl = control;

        //find whether the object has a nav-compass

        activeCompass = activeControl.gameObject.GetComponent<UIGamepadCompass>();

        //if the control is a list item, wangle the list into the right place
        if (activeControl is IUIListObject)
        {
            
            IUIListObject activeListItem = (IUIListObject)activeControl;

            //Do we need to scroll the list into a certain place?
            UIScrollList list = activeCompass.parentCompass.scrollList;

            if(list == null)
            {
                Debug.LogError("scrollList null");
            }
            else
            {
                list.ScrollToItem(activeListItem, listEaseTime, listEaseType);

                //Set the most previous list button for this UIScrollList
                GetUIGamepadInfo(list.gameObject).lastHoveredListButton = (UIListItem)activeControl;
            }
             
        }

        if (oldControl != null && oldControl != control)
        {
            RemoveHoverFrom(oldControl);
        }

    
    }

    void SendTAP(IUIObject uiobject)
    {
        ptr.Reset(0);
        ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
        uiobject.OnInput(ptr);
    }

    IEnumerator SendTAP_WithFakedDelay(float invokeDelay, UIButton button)
    {
        if (button.soundOnClick != null)
        {
            button.soundOnClick.PlayOneShot(button.soundOnClick.clip);
        }
        

        //stop listening for input until the click has gone through
        skipInputPolling = true;
        uiManager.blockInput = true;

        button.SetControlState(UIButton.CONTROL_STATE.ACTIVE);

        yield return new WaitForSeconds(invokeDelay);

        
        AudioSource clickSound_saved = button.soundOnClick;
        button.soundOnClick = null;

        SendTAP(button);

        button.soundOnClick = clickSound_saved;

        skipInputPolling = false;
        uiManager.blockInput = false;
    }

    void HandleTap(AutoSpriteControlBase control)
    {
        if (control == null)
            return;

        if (control is UIButton)
        {
            UIButton button = (UIButton)control;

            //logic copied from UIButton.CheckInput(POINTER_INFO)
            if (button.repeat)
            {
                ptr.Reset(0);
                ptr.evt = POINTER_INFO.INPUT_EVENT.PRESS;
                button.OnInput(ptr);
            }
            else
            {
                StartCoroutine(SendTAP_WithFakedDelay(invokeDelayOnTap, button));
            } 
        }
        else
        {
            //send a TAP; if this is the focus of our movement, we post MOVE_ON to refresh the AutoSpriteControl properly
            
            SendTAP(control);

            if(control == activeControl)
            {
                ptr.Reset(0);
                ptr.evt = POINTER_INFO.INPUT_EVENT.MOVE_ON;
                control.OnInput(ptr);
            }
        }
    }   

    void ReleaseButton(UIButton button)
    {
        ptr.Reset(0);
        ptr.evt = POINTER_INFO.INPUT_EVENT.RELEASE;
        button.OnInput(ptr);

        //if the selected item is still a valid button, we return it to its hover state
        if(button == activeControl)
        {
            button.SetControlState(UIButton.CONTROL_STATE.HOVER);
        }
    }

    /// <summary>
    /// gets the navigation link for our object, depending on the
    /// direction of the gamepad stick
    /// </summary>
    /// <param name="compass"></param>
    /// <param name="dir"></param>
    /// <returns></returns>
    GameObject GetNextGameObject(UIGamepadCompass compass, GAMEPAD_DIRECTION dir)
    {
        if(compass == null)
            return null;

        GameObject nextGO = null;

        if(activeControl != null)
        {
        

            if(compass!= null)
            {
                return compass.GetNext(dir);
            }

            else
            {
                Debug.LogError("Trying to gamepad navigate away from object that doesn't have a UIGamepadCompass");
            }

            
        }

        return nextGO;
    }

    void FindAndHoverToAnActiveControl()
    {
        if(activeControl != null)
        {
            
            HoverFocusTo(activeControl.gameObject);
            return;
        }

        if(activeCompass != null)
        {
            HoverFocusTo(activeCompass.gameObject);
            return;
        }

        if(firstHoverObject != null)
        {
            HoverFocusTo(firstHoverObject);
            return;
        }

        //Find some UIButton with some compass
        Object[] compasses = FindObjectsOfType(typeof(UIGamepadCompass));
        for(int i = 0; i < compasses.Length; i++)
        {
            UIGamepadCompass c = (UIGamepadCompass) compasses[i];
            UIListButton n = c.gameObject.GetComponent<UIListButton>();
            if(n == null)
            {
                HoverFocusTo(c.gameObject);
                return;
            }
        }

        //last ditch effort, get a compass no matter what
        activeCompass = FindObjectOfType(typeof(UIGamepadCompass)) as UIGamepadCompass;
        if(activeCompass != null)
            HoverFocusTo(activeCompass.gameObject);
        return;

        
    }

    /// <summary>
    /// Push the pointer around the UI
    /// </summary>
    /// <param name="gdir"></param>
    void MoveGamepadPointer(GAMEPAD_DIRECTION gdir)
    {
        if(activeCompass == null)
        {
           FindAndHoverToAnActiveControl();
        }

        

        HoverFocusTo(GetNextGameObject(activeCompass, gdir));
    }

    /// <summary>
    /// increment the selection up or down
    /// </summary>
    /// <param name="dir"></param>
    void MoveVertical(int dir)
    {
        GAMEPAD_DIRECTION direction = (dir > 0 ? GAMEPAD_DIRECTION.DOWN : GAMEPAD_DIRECTION.UP);
        MoveGamepadPointer(direction);
    }

    /// <summary>
    /// increment the selection left or right
    /// </summary>
    /// <param name="dir"></param>
    void MoveHorizontal(int dir)
    {
        GAMEPAD_DIRECTION direction = (dir > 0 ? GAMEPAD_DIRECTION.LEFT : GAMEPAD_DIRECTION.RIGHT);
        MoveGamepadPointer(direction);
    }


    /// <summary>
    /// Check what the user's most reason input was, to determine
    /// whether or not to use the gamepad
    /// </summary>
    void CheckActiveInputMethod()
    {
        //if we're currently using the gamepad, check to see if we should stop
        if(useGamepad)
        {
            if(Input.GetMouseButtonDown(0) ||  Input.GetMouseButtonDown(1) ||  Input.GetMouseButtonDown(2))
            {
                useGamepad = false;
            }

            if(Input.touchCount > 0)
            {
                useGamepad = false;
            }
        }
            
        //otherwise, check if we should start
        else if(useGamepadIfAvailable)
        {
            if(Input.GetAxis("Horizontal") != 0 ||  Input.GetAxis("Vertical") != 0)
            {
                if(activeControl == null && firstHoverObject != null)
                {
                    activeControl = firstHoverObject.GetComponent<AutoSpriteControlBase>();
                }
                useGamepad = true;
            }
        }
    }

    // Update is called once per frame
    bool    skipInputPolling        = false;
    POINTER_INFO  ptr;

	void Update () 
    {
        if(skipInputPolling)
            return;

        CheckActiveInputMethod();

        if (useGamepad)
        {
            PollGamepadStick();

            //if we're tapping a hotkey
            for (int i = 0; i < hotkeys.Count; i++)
            {
                if (Input.GetButtonDown(hotkeys[i].trigger))
                {
                    HandleTap(hotkeys[i].control);
                }
            }

            //If we're tapping the normal UI toggle
            if (Input.GetButtonDown("Fire1"))
            {
                pressedControl = activeControl;
                HandleTap(activeControl);
            }
            //If we're releasing a UIButton toggle, while the focus is still on the control Fire1 went down on
            else if (Input.GetButtonUp("Fire1") && activeControl is UIButton && activeControl == pressedControl)
            {
                ReleaseButton((UIButton)activeControl);
            }
        }  
	}

    /// <summary>
    /// Check for input on the gamepad thubmstick. If we register a click that we're holding,
    /// send THE POINTER a repeated held-click
    /// </summary>
    float scrollTimeThresholdVertical;
    float prevStickVertical = 0;
    int stickVerticalDir = 0;
    float stickVerticalCounter = 0;

    float scrollTimeThresholdHorizontal;
    float prevStickHorizontal = 0;
    int stickHorizontalDir = 0;
    float stickHorizontalCounter = 0;

    //Here we poll the Y axis of the gamepad to see if the user is tilting it.
    //Input is timed and scaled so that the list will scroll faster when the
    //threshold reaches a maximum value
    void PollGamepadStick()
    {
        

        float yAxis = Input.GetAxisRaw("Vertical");
        if(yAxis < deadzone && yAxis > -deadzone)
            yAxis = 0;
 

        //if we're vertically tilted, increment the hold counter
        if(yAxis != 0)
        {
            //If this is the first input we've received
            if(prevStickVertical == 0)
            {
                scrollTimeThresholdVertical = scrollTimeThreshold;
                //trigger a move event
                stickVerticalDir = (yAxis > 0 ? -1 : 1);
                MoveVertical(stickVerticalDir);

                stickVerticalCounter = 0;
            }

            //if this is a continuing hold
            else
            {
                int dir = (yAxis > 0 ? -1 : 1);

                //if we're holding in the same direction as the previous held event, increment the counter
                if(dir == stickVerticalDir)
                {
                    stickVerticalCounter += Time.deltaTime;
                    
                    //if we go over the threshold, send another move event
                    while(stickVerticalCounter > scrollTimeThresholdVertical)
                    {
                       MoveVertical(stickVerticalDir);
                       stickVerticalCounter -= scrollTimeThresholdVertical;

                       scrollTimeThresholdVertical -= 0.01f; //linear relationship between scroll time and hold counter
                       if(scrollTimeThresholdVertical < 0.03f) //about 33 moves/second is the fastest we will go
                       {
                            scrollTimeThresholdVertical = 0.03f;
                       }
                    }
                    

                }

                //otherwise, it's a new input, and we restart.
                else
                {
                    scrollTimeThresholdVertical = scrollTimeThreshold;
                    stickVerticalCounter = 0;

                    stickVerticalDir = dir;
                    
                    MoveVertical(stickVerticalDir);
                    
                }
                   
            }


        }
        //otherwise, reset and remove our hold counter

        else
        {
            scrollTimeThresholdVertical = scrollTimeThreshold;
            stickVerticalCounter = 0;
        }

        prevStickVertical = yAxis;


        float xAxis = Input.GetAxisRaw("Horizontal");
        if(xAxis < deadzone && xAxis > -deadzone)
            xAxis = 0;
 

        //if we're horizontally tilted, increment the hold counter
        if(xAxis != 0)
        {
            //If this is the first input we've received
            if(prevStickHorizontal == 0)
            {
                scrollTimeThresholdHorizontal = scrollTimeThreshold;
                //trigger a move event
                stickHorizontalDir = (xAxis > 0 ? -1 : 1);
                MoveHorizontal(stickHorizontalDir);

                stickHorizontalCounter = 0;
            }

            //if this is a continuing hold
            else
            {
                int dir = (xAxis > 0 ? -1 : 1);

                //if we're holding in the same direction as the previous held event, increment the counter
                if(dir == stickHorizontalDir)
                {
                    stickHorizontalCounter += Time.deltaTime;
                    
                    //if we go over the threshold, send another move event
                    while(stickHorizontalCounter > scrollTimeThresholdHorizontal)
                    {
                       MoveHorizontal(stickHorizontalDir);
                       stickHorizontalCounter -= scrollTimeThresholdHorizontal;

                       scrollTimeThresholdHorizontal -= 0.01f; //linear relationship between scroll time and hold counter
                       if(scrollTimeThresholdHorizontal < 0.03f) //about 33 moves/second is the fastest we will go
                       {
                            scrollTimeThresholdHorizontal = 0.03f;
                       }
                    }
                    

                }

                //otherwise, it's a new input, and we restart.
                else
                {
                    scrollTimeThresholdHorizontal = scrollTimeThreshold;
                    stickHorizontalCounter = 0;

                    stickHorizontalDir = dir;
                    
                    MoveHorizontal(stickHorizontalDir);
                    
                }
                   
            }


        }
        //otherwise, reset and remove our hold counter

        else
        {
            scrollTimeThresholdHorizontal = scrollTimeThreshold;
            stickHorizontalCounter        = 0;
        }

        prevStickHorizontal = xAxis;
    }
    #endregion
}
