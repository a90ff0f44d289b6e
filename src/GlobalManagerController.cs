/*
 * Builds the per-scene manager hierarchy on Awake by instantiating the prefabs assigned in the
 * Inspector, parenting most of them under the scene's MANAGERS object. Audio is created only when
 * no music or SFX transform exists, and the in-game ad manager only when ad-free mode is not
 * unlocked. The two collectible effect managers are nested under a PARTICLE_FX root.
 */
using UnityEngine;

public class GlobalManagerController : MonoBehaviour {

	//_______________________MANAGERS
	public GameObject wipeManager;
	public GameObject audioCreator;
	public GameObject guiObjectsInstantiater;
	public GameObject ezguiUIManager;
	public GameObject blueStoneFxManager;
	public GameObject medallionFxManager;
	public GameObject achievementManager;
	public GameObject qualityManager;
	public GameObject GA_EventManager;
	public GameObject inGameShowAdManager;
	public GameObject limitFPS;
	
	//_______________________UTILITIES
	public GameObject fps;
	bool showFPSCounter = false;

	void Awake() {
        //Instantiate Wipe Manager to manage Wipe Up Wipe down
		GameObject wipe = Instantiate(wipeManager) as GameObject;
		wipe.transform.parent = GameObject.Find("MANAGERS").transform;
		wipe.transform.localPosition = new Vector3(0, 0, 0);
        
        //Instantiate Audio Manager to Manager all audio, including Music and SFX
        GameObject music = GameObject.FindGameObjectWithTag("MusicTransform");
        GameObject sfx = GameObject.FindGameObjectWithTag("SFXTransform");
        if (music == null && sfx == null) {
            Instantiate(audioCreator);
        }
		
		//Instantiate GUI objects
		GameObject guiObjInstantiater = Instantiate(guiObjectsInstantiater) as GameObject;
		guiObjInstantiater.transform.parent = GameObject.Find("MANAGERS").transform;
		
		GameObject ezGUIManager = Instantiate(ezguiUIManager) as GameObject;
		ezGUIManager.transform.parent = GameObject.Find("MANAGERS").transform;
		
		//Instantiate Fx Manager
		GameObject blueStoneFx = Instantiate(blueStoneFxManager) as GameObject;
		GameObject medallionFx = Instantiate(medallionFxManager) as GameObject;
		// Reuses an existing PARTICLE_FX object if the scene has one and otherwise creates it, so
		// the effect hierarchy always has a root.
		GameObject particleFx = GameObject.Find("PARTICLE_FX");
		GameObject blueStoneUI = new GameObject("BlueStoneFX");
		GameObject medallionUI = new GameObject("MedallionFX");
		if (particleFx == null) {
			particleFx = new GameObject("PARTICLE_FX");
		}
		
		//Instatiate Achievement Manager
		GameObject achievement = Instantiate(achievementManager) as GameObject;
		achievement.transform.parent = GameObject.Find("MANAGERS").transform;
		
		// Instantiate Game Analytics Event Manager
		GameObject gaEventManager = Instantiate(GA_EventManager) as GameObject;
        gaEventManager.transform.parent = GameObject.Find("MANAGERS").transform;

		// Instantiate In Game Ad Manager
		if (!GetSaveData.adFreeModeUnlocked) {
			GameObject showAdsInGame = Instantiate(inGameShowAdManager) as GameObject;
			showAdsInGame.transform.parent = GameObject.Find("MANAGERS").transform;
		}

		//Instantiate Quality Manager
		GameObject qualityObj = Instantiate(qualityManager) as GameObject;
		qualityObj.transform.parent = GameObject.Find("MANAGERS").transform;
		

		// The resulting hierarchy is PARTICLE_FX, then BlueStoneFX or MedallionFX, then the
		// matching effect manager instance.
		blueStoneUI.transform.parent = particleFx.transform;
		blueStoneFx.transform.parent = blueStoneUI.transform;
		medallionUI.transform.parent = particleFx.transform;
		medallionFx.transform.parent = medallionUI.transform;

		Instantiate(limitFPS);
		
		//Instantiate Utilities
		if (showFPSCounter) {
			GameObject FPS = Instantiate(fps) as GameObject;
			GameObject GUIManager = GameObject.Find("GUI");
			FPS.transform.parent = GUIManager.transform;
		}
	}
}
