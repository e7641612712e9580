/*
 * Gates interstitial ads with bAd: ShowInterstitial shows a loaded ad, clears bAd and schedules
 * Timer to set it again 60 seconds later.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdMob : MonoBehaviour {

	private InterstitialAd interstitial;

	public bool bAd;

	void Start () {
		interstitial = new InterstitialAd("YOUR_AD_UNIT_ID");
	}

	void Timer()
	{
		bAd = true;
	}

	public void ShowInterstitial()
	{
		if (interstitial.IsLoaded() && bAd == true)
		{
			interstitial.Show();
			Invoke ("Timer", 60.0f);
			bAd = false;
			print("OOOOOOOOOOOOOO");
		}
		else if(bAd == true)
			RequestInterstitial();
	}

	/// <summary>
	/// Called while bAd is set but no ad is loaded, so the next call can find one ready.
	/// </summary>
	public void RequestInterstitial()
	{
		interstitial = new InterstitialAd("YOUR_AD_UNIT_ID");
		AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
		interstitial.LoadAd(request);
	}

}
