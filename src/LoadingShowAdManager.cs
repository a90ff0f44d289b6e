/*
 * Shows one interstitial or video ad when the main menu first loads, but only on launches after
 * the first. Awake removes the object in ad-free mode. Otherwise Awake keeps the object across
 * scene loads and, if the HasBeenPlayedBefore key already exists, starts caching a Chartboost ad;
 * Start writes that key so the next launch qualifies. A failed load retries Chartboost up to three
 * times, then makes up to three AdMob requests, each 0.5 s later.
 */
using UnityEngine;
using System.Collections;

public class LoadingShowAdManager : MonoBehaviour {
	
	private bool _hasBeenPlayedBefore;
	private string _cacheLocation = "StartUp";
	private int _forceToCacheCBCount = 3;
	private int _forceToCacheAdMobCount = 3;

	private void Awake()
	{
		if(GetSaveData.adFreeModeUnlocked)
		{
			Destroy(gameObject);
		}
		else
		{
			if(PlayerPrefs.HasKey("HasBeenPlayedBefore"))
			{
				_hasBeenPlayedBefore = true;
				Chartboost.CBBinding.cacheInterstitial(_cacheLocation);
			}
			else
			{
				_hasBeenPlayedBefore = false;
			}
	
			Object.DontDestroyOnLoad(gameObject);
		}
	}
	
	private void OnEnable()
	{
		Chartboost.CBManager.didFailToLoadInterstitialEvent += CB_DidFailToLoadInterstitialEvent;
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent += ADMOB_InterstitialFailedToReceiveAdEvent;
	}
	
	private void OnDisable()
	{
		Chartboost.CBManager.didFailToLoadInterstitialEvent -= CB_DidFailToLoadInterstitialEvent;
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent -= ADMOB_InterstitialFailedToReceiveAdEvent;
	}

	private void Start()
	{
		PlayerPrefs.SetInt("HasBeenPlayedBefore",1);
	}

	private void OnLevelWasLoaded()
	{
		if(Application.loadedLevelName == "MainMenu")
		{
			StartCoroutine("ShowVideoAD");
			// The 2 s delay outlasts the 1.5 s wait in ShowVideoAD; destroying the object sooner
			// would stop that coroutine before it shows anything.
			Destroy(gameObject,2);
		}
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
			// Once the three Chartboost retries are spent, further Chartboost failures of any
			// location switch to AdMob and use up its counter.
			_forceToCacheAdMobCount--;
			StartCoroutine("WaitAndCacheAdMobAd");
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
	
	private IEnumerator ShowVideoAD()
	{
		yield return new WaitForSeconds(1.5f);
		
		if(_hasBeenPlayedBefore)
		{
			// Order of preference is a Vungle video, then the cached Chartboost interstitial, then
			// AdMob; if none is ready, nothing is shown.
			if (VungleAndroid.isVideoAvailable())
				VungleAndroid.playModalAd();
			else if( Chartboost.CBBinding.hasCachedInterstitial( _cacheLocation ) )
				Chartboost.CBBinding.showInterstitial( _cacheLocation );
			else if(AdMobAndroid.isInterstitalReady())
				AdMobAndroid.displayInterstital();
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
}
