// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), an ad service: a banner view and an
// interstitial that is loaded as soon as it is requested; showing it prints and closes it at once.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Bottom }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize("320x50");
		public static readonly AdSize SmartBanner = new AdSize("smart");

		private readonly string size;

		private AdSize(string size)
		{
			this.size = size;
		}

		public override string ToString()
		{
			return size;
		}
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class BannerView
	{
		private readonly AdSize size;
		private readonly AdPosition position;

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			this.size = size;
			this.position = position;
		}

		public void LoadAd(AdRequest request)
		{
			Console.WriteLine("AdMob banner " + size + " at " + position);
		}
	}

	public class InterstitialAd
	{
		private bool loaded;

		public InterstitialAd(string adUnitId)
		{
		}

		public event EventHandler<EventArgs> OnAdClosed;

		public void LoadAd(AdRequest request)
		{
			loaded = true;
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			if (!loaded)
				return;
			loaded = false;
			Console.WriteLine("AdMob interstitial");
			if (OnAdClosed != null)
				OnAdClosed(this, EventArgs.Empty);
		}
	}
}
