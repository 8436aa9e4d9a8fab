// Stand-in for Google's mobile ads SDK (GoogleMobileAds.Api). This is an ad service, so it is not
// rebuilt: there is no ad network. Every LoadAd succeeds with a blank ad, and AdLoaded is raised on
// the next frame (UnityEngine.Engine.Later), so callers see it asynchronously as with the real SDK.
// Banners keep their State and print each change with Debug.Log ("Banner: shown" and so on).
using System;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 67 // events the stand-in never raises (no network: nothing fails, opens or closes)

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }

	public enum Gender { Unknown, Male, Female }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	/// <summary>A request carries targeting to an ad network; there is none, so nothing is kept.</summary>
	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";

		public class Builder
		{
			public Builder AddTestDevice(string deviceId) { return this; }
			public Builder AddKeyword(string keyword) { return this; }
			public Builder SetGender(Gender gender) { return this; }
			public Builder SetBirthday(DateTime birthday) { return this; }
			public Builder TagForChildDirectedTreatment(bool tag) { return this; }
			public Builder AddExtra(string key, string value) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	/// <summary>What banners and interstitials share: the six events, and a load that succeeds on
	/// the next frame unless the ad was destroyed meanwhile.</summary>
	public abstract class Ad
	{
		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;

		protected bool destroyed;

		protected void LoadLater(Action onLoad)
		{
			if (destroyed) return;
			Engine.Later(() =>
			{
				if (destroyed) return;
				onLoad();
				if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
			});
		}

		protected void Opened() { if (AdOpened != null) AdOpened(this, EventArgs.Empty); }
	}

	public class BannerView : Ad
	{
		/// <summary>"new", "requested", "shown", "hidden" or "destroyed".</summary>
		public string State { get; private set; }

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { State = "new"; }

		public void LoadAd(AdRequest request)
		{
			if (State == "new") SetState("requested");
			// The SDK shows a banner once it loads.
			LoadLater(() => { if (State == "requested") SetState("shown"); });
		}

		public void Show() { if (!destroyed) SetState("shown"); }

		public void Hide() { if (!destroyed) SetState("hidden"); }

		public void Destroy()
		{
			SetState("destroyed");
			destroyed = true;
		}

		private void SetState(string state)
		{
			if (State == state) return;
			State = state;
			Debug.Log("Banner: " + state);
		}
	}

	public class InterstitialAd : Ad
	{
		private bool loaded;

		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request) { LoadLater(() => loaded = true); }

		public bool IsLoaded() { return loaded; }

		/// <summary>Shows a loaded ad once, like the real SDK: afterwards it must be loaded again.</summary>
		public void Show()
		{
			if (!loaded || destroyed) return;
			loaded = false;
			Debug.Log("Interstitial: shown");
			Opened();
		}

		public void Destroy()
		{
			destroyed = true;
			loaded = false;
		}
	}
}
