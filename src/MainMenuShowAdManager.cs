/*
 * Shows an interstitial when the player confirms quitting from the main menu, then closes the
 * game. The object removes itself in ad-free mode or after a purchase. Start caches a Chartboost
 * ad for the QuitGame location; a failed load retries Chartboost up to three times, then makes up
 * to three AdMob requests, each after 0.5 s. QuitGame raises OnQuitTheGame and shows whichever ad
 * is ready. It raises OnCloseTheGame at once if no ad is ready, or when the shown ad is dismissed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainMenuShowAdManager : MonoBehaviour {
	
	private bool _quitGame;
	private string _cacheLocation = "QuitGame";
	private int _forceToCacheCBCount = 3;
	private int _forceToCacheAdMobCount = 3;

	public static event System.Action OnQuitTheGame;
	public static event System.Action OnCloseTheGame;

	private void Awake()
	{
		if(GetSaveData.adFreeModeUnlocked)
		{
			Destroy(gameObject);
		}
	}
	
	private void OnEnable()
	{
		Chartboost.CBManager.didFailToLoadInterstitialEvent += CB_DidFailToLoadInterstitialEvent;
		Chartboost.CBManager.didDismissInterstitialEvent += CB_DidDismissInterstitialEvent;
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent += ADMOB_InterstitialFailedToReceiveAdEvent;
		AdMobAndroidManager.interstitialDismissingScreenEvent += ADMOB_InterstitialDismissingScreenEvent;
		IAPManager.OnPurchaseAdFreeMode += PurchasedAdFreeMode;
		QuitYesButtonControl.OnPressQuitYesButton += QuitGame;
		LevelButtonControl.OnLoadSelectedLevel += LoadLevel;
	}
	
	private void OnDisable()
	{
		Chartboost.CBManager.didFailToLoadInterstitialEvent -= CB_DidFailToLoadInterstitialEvent;
		Chartboost.CBManager.didDismissInterstitialEvent -= CB_DidDismissInterstitialEvent;
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent -= ADMOB_InterstitialFailedToReceiveAdEvent;
		AdMobAndroidManager.interstitialDismissingScreenEvent -= ADMOB_InterstitialDismissingScreenEvent;
		IAPManager.OnPurchaseAdFreeMode -= PurchasedAdFreeMode;
		QuitYesButtonControl.OnPressQuitYesButton -= QuitGame;
		LevelButtonControl.OnLoadSelectedLevel -= LoadLevel;
	}
	
	private void Start() 
	{
		Chartboost.CBBinding.cacheInterstitial(_cacheLocation);
	}

	private void LoadLevel(int levelId)
	{
		// Stops pending retries so no ad request fires as the menu hands over to a level;
		// StopCoroutine with a string only stops coroutines started by that same name.
		StopCoroutine("WaitAndCacheChartboostAd");
		StopCoroutine("WaitAndCacheAdMobAd");
	}
	
	private void QuitGame()
	{
		_quitGame = true;

		if(OnQuitTheGame != null)
			OnQuitTheGame();

		// Chartboost is preferred over AdMob; with neither ready, the game closes at once.
		if(Chartboost.CBBinding.hasCachedInterstitial(_cacheLocation))
		{
			Chartboost.CBBinding.showInterstitial( _cacheLocation );
		}
		else if(AdMobAndroid.isInterstitalReady())
		{
			AdMobAndroid.displayInterstital();
		}
		else
		{
			SendFinalEvent();
		}
		
		StopCoroutine("WaitAndCacheChartboostAd");
	}

	private void PurchasedAdFreeMode()
	{
		Destroy(gameObject);
	}
	
	private void CB_DidFailToLoadInterstitialEvent( string location, Chartboost.CBManager.CBImpressionError error )
	{
		if(location == _cacheLocation && _forceToCacheCBCount > 0)
		{
			_forceToCacheCBCount--;
			StartCoroutine("WaitAndCacheChartboostAd");
		}
		else if(_forceToCacheCBCount <= 0 && _forceToCacheAdMobCount > 0)
		{
			// After the Chartboost counter reaches zero, Chartboost failures of any location and
			// AdMob failures share this one AdMob counter.
			_forceToCacheAdMobCount--;
			StartCoroutine("WaitAndCacheAdMobAd");
		}
	}

	private void CB_DidDismissInterstitialEvent( string location )
	{
		// Chartboost dismissals close the game only after a quit was requested, and only for the
		// QuitGame location.
		if(_quitGame && location == _cacheLocation)
		{
			SendFinalEvent();
		}
	}
	
	private void ADMOB_InterstitialFailedToReceiveAdEvent(string error)
	{
		if(_forceToCacheCBCount <= 0 && _forceToCacheAdMobCount > 0)
		{
			_forceToCacheAdMobCount--;
			StartCoroutine("WaitAndCacheAdMobAd");
		}
	}
	
	private void ADMOB_InterstitialDismissingScreenEvent()
	{
		// AdMob dismissals close the game only after a quit was requested.
		if(_quitGame)
		{
			SendFinalEvent();
		}
	}

	private IEnumerator WaitAndCacheChartboostAd()
	{
		yield return new WaitForSeconds(0.5f);
		Chartboost.CBBinding.cacheInterstitial(_cacheLocation);
	}
	
	private IEnumerator WaitAndCacheAdMobAd()
	{
		yield return new WaitForSeconds(0.5f);
		AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
	}

	private void SendFinalEvent()
	{
		if(OnCloseTheGame != null)
			OnCloseTheGame();
	}
}
