/*
 * Owns the pause flag and time scale: pausing freezes time and raises OnPauseTheGame(true), while
 * unpausing raises it with false but leaves time frozen and gameHasPaused set until
 * FinishCountdown restores them.
 */
using UnityEngine;
using System;
using Chartboost;

public class GuiManager : UnitySingleton<GuiManager> {

    static public event Action<bool> OnPauseTheGame;

    public bool paused;


	void Awake() {
		transform.parent = GameObject.Find("MANAGERS").transform;
		transform.localPosition = new Vector3(0, 0, 0);
		Time.timeScale = 1.0f;
	}


	public void PauseGame() {
		// When CBBinding.onBackPressed() returns true, nothing else in the method runs.
		if (CBBinding.onBackPressed()) return;

		if (!paused) {
			paused = true;
			GameManager.Instance.gameHasPaused = true;
        	if (OnPauseTheGame != null) {
            	OnPauseTheGame(true);
        	}	
			InGameButtonClicks.Instance.PlayButtonSfx();
		}
		Time.timeScale = 0.0f;
	}

	public void UnPauseGame() {
        if (CBBinding.onBackPressed()) return;

        if (paused) {
			if (OnPauseTheGame != null) {
				OnPauseTheGame(false);
			}
			paused = false;
            InGameButtonClicks.Instance.PlayButtonSfx();
		}
	}


	public void FinishCountdown() {
			Time.timeScale = 1.0f;
			paused = false;
			GameManager.Instance.gameHasPaused = false;
	}

}
