/*
 * Shows interstitial ads when a level loads and after a run of player deaths. It tries Chartboost
 * first, then AdMob, and on levels 10, 20 and 30 it tries a Vungle video when moving to the next
 * level. Game and ad-network events drive it through the handlers subscribed in OnEnable. A failed
 * load retries after a one-second coroutine, using up a Chartboost retry budget before an AdMob
 * one. A dismissed ad restores both budgets and the death threshold from the _default* copies
 * taken in Awake.
 */
using UnityEngine;
using System;
using System.Collections;

public class InGameShowAdManager : MonoBehaviour
{

    /// <summary>
    /// Set when a level load starts; while it is true, deaths, dismiss-driven re-caching and
    /// ShowAd's recache branch do nothing.
    /// </summary>
    bool _isLoadingLevel;
    /// <summary>
    /// Set once the death threshold has run out; ShowAd's recache branch needs it true, and
    /// RestartAdCaching clears it.
    /// </summary>
    bool _canShowAd;

    int _defaultForceToCacheCBCount;
    int _defaultForceToCacheAdMobCount;
    int _defaultShowAdThreshold;

    /// <summary>
    /// Chartboost location used for every cache and show call and for matching failure and dismiss
    /// events.
    /// </summary>
    string _cacheLocation = "InGame";
    /// <summary>
    /// Deaths allowed without an ad: with 7, the first seven deaths count it down to 0 and the
    /// eighth tries to show one.
    /// </summary>
    int _showAdThreshold = 7;
    int _forceToCacheCBCount = 3;
    int _forceToCacheAdMobCount = 3;

    public static event Action OnShowAdMobIntertitial;

    void Awake()
    {

        // Copied before any handler can change the counters, so each later reset restores these
        // starting values.
        _defaultForceToCacheCBCount = _forceToCacheCBCount;
        _defaultForceToCacheAdMobCount = _forceToCacheAdMobCount;
        _defaultShowAdThreshold = _showAdThreshold;
    }

    void OnEnable()
    {
        GameManager.OnLoadLevel += LoadLevel;
        GameManager.OnLoadNextLevel += LoadNextLevel;
        DeathTrigger.OnPlayerIsDead += Dead;
        Chartboost.CBManager.didFailToLoadInterstitialEvent += CB_DidFailToLoadInterstitialEvent;
        Chartboost.CBManager.didDismissInterstitialEvent += CB_DidDismissInterstitialEvent;
        AdMobAndroidManager.interstitialFailedToReceiveAdEvent += ADMOB_InterstitialFailedToReceiveAdEvent;
        AdMobAndroidManager.interstitialDismissingScreenEvent += ADMOB_InterstitialDismissingScreenEvent;
    }

    void OnDisable()
    {
        GameManager.OnLoadLevel -= LoadLevel;
        GameManager.OnLoadNextLevel -= LoadNextLevel;
        DeathTrigger.OnPlayerIsDead -= Dead;
        Chartboost.CBManager.didFailToLoadInterstitialEvent -= CB_DidFailToLoadInterstitialEvent;
        Chartboost.CBManager.didDismissInterstitialEvent -= CB_DidDismissInterstitialEvent;
        AdMobAndroidManager.interstitialFailedToReceiveAdEvent -= ADMOB_InterstitialFailedToReceiveAdEvent;
        AdMobAndroidManager.interstitialDismissingScreenEvent -= ADMOB_InterstitialDismissingScreenEvent;
    }

    void Start()
    {
        // Starts the first Chartboost cache so an ad may be ready by the first trigger.
        Chartboost.CBBinding.cacheInterstitial(_cacheLocation);
    }

    void LoadLevel()
    {
        _isLoadingLevel = true;

        // Pending retries are cancelled; string StopCoroutine only reaches coroutines started by
        // name, which is how both are started here.
        StopCoroutine("WaitAndCacheChartboostAd");
        StopCoroutine("WaitAndCacheAdMobAd");

        // Levels 10, 20 and 30 get no interstitial here; LoadNextLevel gives them a video instead.
        if (GameManager.Instance.levelId != 10 && GameManager.Instance.levelId != 20 && GameManager.Instance.levelId != 30)
        {
            ShowAd();
        }

    }

    void LoadNextLevel()
    {
        if (GameManager.Instance.levelId == 10 || GameManager.Instance.levelId == 20 || GameManager.Instance.levelId == 30)
        {
            ShowVideoAd();
        }
    }

    void Dead()
    {
        // Deaths count the threshold down first; only once it is at zero does a death try to show
        // an ad.
        if (_showAdThreshold > 0)
        {
            _showAdThreshold -= 1;
        }

        else if (_showAdThreshold <= 0 || _canShowAd)
        {
            if (!_isLoadingLevel)
            {
                _canShowAd = true;
                ShowAd();
            }
        }
    }

    void CB_DidFailToLoadInterstitialEvent(string location, Chartboost.CBManager.CBImpressionError error)
    {
        // A failure for this location uses one Chartboost retry; once those are spent, a failure
        // for any location moves on to AdMob requests.
        if (location == _cacheLocation && _forceToCacheCBCount > 0)
        {
            _forceToCacheCBCount -= 1;
            StartCoroutine("WaitAndCacheChartboostAd");
        }

        else if (_forceToCacheCBCount <= 0 && _forceToCacheAdMobCount > 0)
        {
            _forceToCacheAdMobCount -= 1;
            StartCoroutine("WaitAndCacheAdMobAd");
        }
    }

    void ADMOB_InterstitialFailedToReceiveAdEvent(string error)
    {
        // AdMob failures retry only after the Chartboost budget is spent, so the two retry chains
        // never run side by side from here.
        if (_forceToCacheCBCount <= 0 && _forceToCacheAdMobCount > 0)
        {
            _forceToCacheAdMobCount -= 1;
            StartCoroutine("WaitAndCacheAdMobAd");
        }
    }

    void CB_DidDismissInterstitialEvent(string location)
    {
        RestartAdCaching(location);
    }

    void ADMOB_InterstitialDismissingScreenEvent()
    {
        RestartAdCaching();
    }


    /// <summary>
    /// "NoLoc" is the default for the AdMob dismiss path, which has no location, so that path
    /// always passes the location check.
    /// </summary>
    void RestartAdCaching(string location = "NoLoc")
    {
        if (!_isLoadingLevel)
        {
            if (location == _cacheLocation || location == "NoLoc")
            {
                // The Chartboost budget is refilled only when used up, while the AdMob budget, the
                // threshold and the flag are always reset.
                if (_forceToCacheCBCount <= 0)
                {
                    _forceToCacheCBCount = _defaultForceToCacheCBCount;
                }

                _forceToCacheAdMobCount = _defaultForceToCacheAdMobCount;
                _showAdThreshold = _defaultShowAdThreshold;
                _canShowAd = false;
                StartCoroutine("WaitAndCacheChartboostAd");
            }
        }
    }

    IEnumerator WaitAndCacheChartboostAd()
    {
        yield return new WaitForSeconds(1f);
        Chartboost.CBBinding.cacheInterstitial(_cacheLocation);
    }

    IEnumerator WaitAndCacheAdMobAd()
    {
        yield return new WaitForSeconds(1f);
        AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
    }

    void ShowAd()
    {
        // Chartboost has priority; AdMob is used only when no Chartboost ad is cached, and
        // OnShowAdMobIntertitial fires just before the AdMob ad is displayed.
        if (Chartboost.CBBinding.hasCachedInterstitial(_cacheLocation))
        {
            Chartboost.CBBinding.showInterstitial(_cacheLocation);
        }
        else if (AdMobAndroid.isInterstitalReady())
        {
            if (OnShowAdMobIntertitial != null) OnShowAdMobIntertitial();
            AdMobAndroid.displayInterstital();
        }
        else if (_canShowAd && !_isLoadingLevel && _forceToCacheAdMobCount <= 0)
        {
            // Nothing is ready and the AdMob retries are spent, so both budgets are refilled and
            // caching restarts from Chartboost after one second.
            _forceToCacheCBCount = _defaultForceToCacheCBCount;
            _forceToCacheAdMobCount = _defaultForceToCacheAdMobCount;
            StartCoroutine("WaitAndCacheChartboostAd");
        }
    }

    void ShowVideoAd()
    {
        // Falls back to an interstitial through ShowAd when no video is available.
        if (VungleAndroid.isVideoAvailable())
        {
            VungleAndroid.playModalAd();
        }
        else
        {
            ShowAd();
        }
    }
}
