/*
 * Builds the in-game HUD on Awake: a GUI camera under CAMERAS, the objective GUI builder under
 * MANAGERS, and a set of panels that each hold one child such as a button, a text or a counter.
 * Each panel and its child are created through InstantiateGuiObjects, which places the object at a
 * ScreenPlacement position and parents it either to the scene's GUI object or to the given panel.
 * Each panel is created before its child so the child can be attached to it.
 */
using UnityEngine;
using System;


public class GuiObjectsInstantiater : MonoBehaviour {

	public GameObject objective_GUI_Instantiater;
	public GameObject guiCamera;
	public GameObject jumpButton;
	public GameObject stopButton;
	public GameObject pauseButton;
	public GameObject mainMenuButton;
    public GameObject restartButton;
    public GameObject resumeButton;
    public GameObject nextLevelButton;
	public GameObject levelNameText;
    public GameObject pauseMenuCountdownText;
    public GameObject newItemUnlockObject;
    public GameObject tranparentObject;
    public GameObject counter;
    public GameObject blueStoneCounter;
    public GameObject medallionCounter;
    public GameObject buttonsMainPanel;
	public GameObject guiMainFadeOutPanel;
    public GameObject mainMenuButtonPanel;
    public GameObject restartLevelButtonPanel;
    public GameObject resumeButtonPanel;
    public GameObject nextLevelButtonPanel;
    public GameObject levelNamePanel;
    public GameObject pauseMenuCountdownPanel;
    public GameObject newItemUnlockPanel;
    public GameObject transparentPanel;
    public GameObject counterPanel;
    public GameObject blueStoneCounterPanel;
    public GameObject medallionCounterPanel;

	Camera _guiCamera;


	void Awake() {
		//Instantiate GUI Camera
		GameObject guiCam = Instantiate(guiCamera) as GameObject;
		guiCam.transform.parent = GameObject.Find("CAMERAS").transform;
		
		GameObject objectivePanel = Instantiate(objective_GUI_Instantiater) as GameObject;
		objectivePanel.transform.parent = GameObject.Find("MANAGERS").transform;
		
		//Instantiate Update Movement and Action Panel and Buttons
		GameObject buttonsPanel = InstantiateGuiObjects(buttonsMainPanel, ScreenPlacement.center);
		InstantiateGuiObjects(jumpButton, ScreenPlacement.bottomRight, true, buttonsPanel.transform);
		InstantiateGuiObjects(stopButton, ScreenPlacement.bottomLeft, true, buttonsPanel.transform);
		
		//Instantiate Update Player's Life and Pause Button
		GameObject mainPanel = InstantiateGuiObjects(guiMainFadeOutPanel, ScreenPlacement.center);
		InstantiateGuiObjects(pauseButton, ScreenPlacement.topRight, true, mainPanel.transform);
		
		//Instantiate Panel for Pause Panel Buttons
		GameObject mainMenuButtonPanelObject = InstantiateGuiObjects(mainMenuButtonPanel, ScreenPlacement.center);
		// The pause-menu buttons share one row 7.6 units below centre: main menu 5 units left,
		// restart at centre and resume 5 units right; the next-level button takes the same slot as
		// resume.
		InstantiateGuiObjects(mainMenuButton, ScreenPlacement.center + new Vector3(-5.0f, -7.6f, 0), true, mainMenuButtonPanelObject.transform);
		GameObject restartLevelButtonPanelObject = InstantiateGuiObjects(restartLevelButtonPanel, ScreenPlacement.center);
		InstantiateGuiObjects(restartButton, ScreenPlacement.center + new Vector3(0, -7.6f, 0), true, restartLevelButtonPanelObject.transform);
		GameObject resumeButtonPanelObject = InstantiateGuiObjects(resumeButtonPanel, ScreenPlacement.center);
		InstantiateGuiObjects(resumeButton, ScreenPlacement.center + new Vector3(5.0f, -7.6f, 0), true, resumeButtonPanelObject.transform);
        GameObject nextLevelButtonPanelObject = InstantiateGuiObjects(nextLevelButtonPanel, ScreenPlacement.center);
        InstantiateGuiObjects(nextLevelButton, ScreenPlacement.center + new Vector3(5.0f, -7.6f, 0), true, nextLevelButtonPanelObject.transform);

        //Instantiate Panel for new item unlocked
		GameObject levelNamePanelObect = InstantiateGuiObjects(levelNamePanel, ScreenPlacement.center);
		InstantiateGuiObjects(levelNameText, ScreenPlacement.center, true, levelNamePanelObect.transform);
		GameObject pauseMenuCountdownPanelObject = InstantiateGuiObjects(pauseMenuCountdownPanel, ScreenPlacement.center);
		InstantiateGuiObjects(pauseMenuCountdownText, ScreenPlacement.center, true, pauseMenuCountdownPanelObject.transform);
		GameObject newItemPanel = InstantiateGuiObjects(newItemUnlockPanel, ScreenPlacement.center);
		InstantiateGuiObjects(newItemUnlockObject, ScreenPlacement.center, true, newItemPanel.transform);
		
		//Instantiate Transparent Object
		GameObject transparentObjectPanel = InstantiateGuiObjects(transparentPanel, ScreenPlacement.center);
		// Offset 0.5 units along z from the centre position, unlike the other children.
		InstantiateGuiObjects(tranparentObject, ScreenPlacement.center + Vector3.forward * 0.5f, true, transparentObjectPanel.transform);
		
		//Instantiate counter
		GameObject counterObjectPanel = InstantiateGuiObjects(counterPanel, ScreenPlacement.center);
		InstantiateGuiObjects(counter, ScreenPlacement.topLeft, true, counterObjectPanel.transform);
		GameObject blueStoneCounterObjectPanel = InstantiateGuiObjects(blueStoneCounterPanel, ScreenPlacement.center);
		// The stone and medallion counters get the same position, 2.2 units below the top-left
		// corner where the main counter sits.
		InstantiateGuiObjects(blueStoneCounter, ScreenPlacement.topLeft + Vector3.up * -2.2f, true, blueStoneCounterObjectPanel.transform);
		GameObject medallionCounterObjectPanel = InstantiateGuiObjects(medallionCounterPanel, ScreenPlacement.center);
		InstantiateGuiObjects(medallionCounter, ScreenPlacement.topLeft + Vector3.up * -2.2f, true, medallionCounterObjectPanel.transform);
	}
	

	/***
	 * This is GUI Instantiater Method. This company parameters:
	 * 
	 * 		GameObject - GameObject Referrals
	 * 		Vector3 - Postion of the game object
	 * 		bool - If parent is false and true (By default, parent is False), This object parent will be set to GUI GameObject.
	 * 					If parent is true, There needs to be a defined parent on the 4th parameter.
	 * 		Transform - The Defined Parent
	 **/
	GameObject InstantiateGuiObjects(GameObject guiObject, Vector3 pos, bool parent = false, Transform parentTransform = null) {
		// Looked up on every call, so a GUI object must exist in the scene or this line throws.
		Transform guiTransform = GameObject.Find("GUI").transform;
		
		GameObject obj = Instantiate(guiObject) as GameObject;
		
		// Position is set before parenting; assigning transform.parent keeps the world position,
		// so pos stays the object's world position through both parent changes.
		obj.transform.position = pos;
		obj.transform.parent = guiTransform;
		// With parent true and parentTransform left null, the object ends up at the scene root,
		// not under GUI.
		if (parent) {
			obj.transform.parent = parentTransform;
		}
		return obj;
	}
}
