// Stand-in for the Google Mobile Ads plugin: a load brings a blank placeholder ad. No ad server is asked.
// The plugin's enums and interfaces that the project keeps are in src/GoogleMobileAds.
using System;

namespace GoogleMobileAds.Api {

	public class AdSize {
		readonly string name;
		AdSize(string name) { this.name = name; }
		public static readonly AdSize SmartBanner = new AdSize("smart");
		public override string ToString() => name;
	}

	public class AdRequest {
		public const string TestDeviceSimulator = "SIMULATOR";

		// The placeholder ad is the same for every device.
		public class Builder {
			public Builder AddTestDevice(string deviceId) => this;
			public AdRequest Build() => new AdRequest();
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs {
		public string Message { get; set; }
	}

	// A banner placed at its position; Show and Hide change what the player sees.
	public class BannerView {
		readonly string description;
		bool loaded;
		public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
			description = adSize + " banner at the " + position;
		}

		public void LoadAd(AdRequest request) {
			loaded = true;
			AdLoaded?.Invoke(this, EventArgs.Empty);
		}
		public void Show() { Console.WriteLine("Ads: " + description + (loaded ? " shown" : " shown, empty")); }
		public void Hide() { Console.WriteLine("Ads: " + description + " hidden"); }
	}

	// A full-screen ad; once shown, the player closes it.
	public class InterstitialAd {
		bool loaded;
		public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request) {
			loaded = true;
			AdLoaded?.Invoke(this, EventArgs.Empty);
		}
		public bool IsLoaded() => loaded;
		public void Show() {
			loaded = false;
			Console.WriteLine("Ads: interstitial shown");
			AdOpened?.Invoke(this, EventArgs.Empty);
			AdClosing?.Invoke(this, EventArgs.Empty);
			AdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
