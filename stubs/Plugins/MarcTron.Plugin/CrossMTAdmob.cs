// Stand-in for MarcTron.Plugin's CrossMTAdmob: no ad network; an interstitial "loads" with nothing in it and showing it shows nothing.
using System;
using System.Threading;

namespace MarcTron.Plugin
{
	public interface IMTAdmob
	{
		bool UserPersonalizedAds { get; set; }
		string AdsId { get; set; }
		bool IsEnabled { get; set; }
		event EventHandler OnInterstitialLoaded;
		void LoadInterstitial(string adUnitId);
		void ShowInterstitial();
	}

	public static class CrossMTAdmob
	{
		public static IMTAdmob Current { get; } = new NoAds();

		private sealed class NoAds : IMTAdmob
		{
			public bool UserPersonalizedAds { get; set; }
			public string AdsId { get; set; }
			public bool IsEnabled { get; set; } = true;

			public event EventHandler OnInterstitialLoaded;

			// The (empty) ad is loaded a moment later, on the caller's thread's synchronization context when it has one.
			public void LoadInterstitial(string adUnitId)
			{
				var context = SynchronizationContext.Current;
				void Loaded(object state) => OnInterstitialLoaded?.Invoke(this, EventArgs.Empty);
				if (context != null)
					context.Post(Loaded, null);
				else
					Loaded(null);
			}

			public void ShowInterstitial()
			{
			}
		}
	}
}
