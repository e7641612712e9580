// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api), not its code: no network; an ad loads
// at once and is used up when shown; each call prints one line.
using UnityEngine;

namespace GoogleMobileAds.Api {

	public class AdRequest {
		public class Builder {
			public Builder AddTestDevice (string id) {
				Debug.Log ("AdRequest.Builder.AddTestDevice " + id);
				return this;
			}

			public AdRequest Build () {
				Debug.Log ("AdRequest.Builder.Build");
				return new AdRequest ();
			}
		}
	}

	public class InterstitialAd {
		private string unitId;
		private bool bLoaded;

		public InterstitialAd (string unitId) {
			Debug.Log ("InterstitialAd.InterstitialAd " + unitId);
			this.unitId = unitId;
		}

		public void LoadAd (AdRequest request) {
			Debug.Log ("InterstitialAd.LoadAd " + unitId);
			bLoaded = true;
		}

		public bool IsLoaded () {
			Debug.Log ("InterstitialAd.IsLoaded " + unitId);
			return bLoaded;
		}

		public void Show () {
			Debug.Log ("InterstitialAd.Show " + unitId);
			bLoaded = false;
		}
	}
}
