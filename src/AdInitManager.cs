/*
 * Initializes the Chartboost, AdMob and Vungle SDKs in Awake, but only while ad-free mode is
 * locked, and sets Vungle ads to play with sound and rotate with the device.
 */
using UnityEngine;

public class AdInitManager : MonoBehaviour
{
	private void Awake()
	{
		if(!GetSaveData.adFreeModeUnlocked)
		{
			// Chartboost Init
			Chartboost.CBBinding.init( "YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE" );
			
			// AdMob Init
			AdMobAndroid.init ("YOUR_ADMOB_PUBLISHER_ID");

			// Vungle Init
			VungleAndroid.init( "YOUR_VUNGLE_APP_ID" );
			VungleAndroid.setSoundEnabled(true);
    		VungleAndroid.setAdOrientation(VungleAdOrientation.AutoRotate);
		}
	}
}
