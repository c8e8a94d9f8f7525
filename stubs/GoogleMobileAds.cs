// Stand-in for the mobile-ads service's API, which is not rebuilt: no network, a requested ad counts as
// loaded, and showing one prints its unit id.
using System;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView { }

	public class InterstitialAd {
		string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request) {
			loaded = true;
			Console.WriteLine("Interstitial "+adUnitId+" requested");
		}

		public bool IsLoaded() { return loaded; }

		// A shown ad is used up; it must be loaded again before the next show.
		public void Show() {
			Console.WriteLine("Interstitial "+adUnitId+" shown");
			loaded = false;
		}

		public void Destroy() { loaded = false; }
	}
}
