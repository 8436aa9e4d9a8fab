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
		public static readonly AdSize Banner = new AdSize(320, 50);

		public int Width { get; private set; }
		public int Height { get; private set; }

		public AdSize(int width, int height) { Width = width; Height = height; }
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";

		public List<string> TestDevices = new List<string>();
		public List<string> Keywords = new List<string>();
		public Gender? Gender;
		public DateTime? Birthday;
		public bool? ChildDirected;
		public Dictionary<string, string> Extras = new Dictionary<string, string>();

		public class Builder
		{
			private readonly AdRequest request = new AdRequest();

			public Builder AddTestDevice(string deviceId) { request.TestDevices.Add(deviceId); return this; }
			public Builder AddKeyword(string keyword) { request.Keywords.Add(keyword); return this; }
			public Builder SetGender(Gender gender) { request.Gender = gender; return this; }
			public Builder SetBirthday(DateTime birthday) { request.Birthday = birthday; return this; }
			public Builder TagForChildDirectedTreatment(bool tag) { request.ChildDirected = tag; return this; }
			public Builder AddExtra(string key, string value) { request.Extras[key] = value; return this; }
			public AdRequest Build() { return request; }
		}
	}

	public class BannerView
	{
		/// <summary>Banners created and not yet destroyed, oldest first.</summary>
		public static readonly List<BannerView> All = new List<BannerView>();

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;

		public string AdUnitId { get; private set; }
		public AdSize Size { get; private set; }
		public AdPosition Position { get; private set; }

		/// <summary>"new", "requested", "shown", "hidden" or "destroyed".</summary>
		public string State { get; private set; }

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			AdUnitId = adUnitId;
			Size = adSize;
			Position = position;
			State = "new";
			All.Add(this);
		}

		public void LoadAd(AdRequest request)
		{
			if (State == "destroyed") return;
			if (State == "new") SetState("requested");
			Engine.Later(() =>
			{
				if (State == "destroyed") return;
				if (State == "requested") SetState("shown"); // the SDK shows a banner once it loads
				if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
			});
		}

		public void Show() { if (State != "destroyed") SetState("shown"); }

		public void Hide() { if (State != "destroyed") SetState("hidden"); }

		public void Destroy()
		{
			SetState("destroyed");
			All.Remove(this);
		}

		private void SetState(string state)
		{
			if (State == state) return;
			State = state;
			Debug.Log("Banner: " + state);
		}
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;

		public string AdUnitId { get; private set; }

		private bool loaded;
		private bool destroyed;

		public InterstitialAd(string adUnitId) { AdUnitId = adUnitId; }

		public void LoadAd(AdRequest request)
		{
			if (destroyed) return;
			Engine.Later(() =>
			{
				if (destroyed) return;
				loaded = true;
				if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
			});
		}

		public bool IsLoaded() { return loaded; }

		/// <summary>Shows a loaded ad once, like the real SDK: afterwards it must be loaded again.</summary>
		public void Show()
		{
			if (!loaded || destroyed) return;
			loaded = false;
			Debug.Log("Interstitial: shown");
			if (AdOpened != null) AdOpened(this, EventArgs.Empty);
		}

		public void Destroy()
		{
			destroyed = true;
			loaded = false;
		}
	}
}
