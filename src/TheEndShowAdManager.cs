/*
 * Shows an ad as the end scene returns to the main menu, unless ad-free mode removed the object in
 * Awake. Start caches a Chartboost interstitial for the TheEnd location. Each failure for that
 * location retries one second later, up to three times.
 */
using UnityEngine;
using System.Collections;

public class TheEndShowAdManager : MonoBehaviour {
	
	private string _cacheLocation = "TheEnd";
	private int _forceToCacheCount = 3;

	private void Awake()
	{
		if(GetSaveData.adFreeModeUnlocked)
		{
			Destroy(gameObject);
		}
	}
	
	private void OnEnable()
	{
		TheEndManager.OnLoadMainMenu += LoadSelectedLevel;
		Chartboost.CBManager.didFailToLoadInterstitialEvent += DidFailToLoadInterstitialEvent;
	}
	
	private void OnDisable()
	{
		TheEndManager.OnLoadMainMenu -= LoadSelectedLevel;
		Chartboost.CBManager.didFailToLoadInterstitialEvent -= DidFailToLoadInterstitialEvent;
	}
	
	private void Start() 
	{
		Chartboost.CBBinding.cacheInterstitial(_cacheLocation);
	}
	
	private void LoadSelectedLevel()
	{
		// A Vungle video is preferred over the cached Chartboost ad; if neither is ready, no ad is
		// shown, and any pending cache retry is cancelled either way.
		if ( VungleAndroid.isVideoAvailable() )
			VungleAndroid.playModalAd();
		else if( Chartboost.CBBinding.hasCachedInterstitial( _cacheLocation ) )
			Chartboost.CBBinding.showInterstitial( _cacheLocation );
	
		StopCoroutine("WaitAndCacheInterstitial");
	}
	
	private void DidFailToLoadInterstitialEvent( string location, Chartboost.CBManager.CBImpressionError error )
	{
		if(location == _cacheLocation && _forceToCacheCount > 0)
		{
			_forceToCacheCount--;
			StartCoroutine("WaitAndCacheInterstitial");
		}
	}
	
	private IEnumerator WaitAndCacheInterstitial()
	{
		yield return new WaitForSeconds(1);
		Chartboost.CBBinding.cacheInterstitial(_cacheLocation);
	}
}
