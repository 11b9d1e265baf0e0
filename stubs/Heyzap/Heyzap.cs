// Stand-in for the Heyzap ad SDK, not Heyzap itself: the ad service can't be reached here, so no
// ad is ever available and none is shown.
namespace Heyzap
{
	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string adState, string adTag);

		public static void Fetch() { }

		public static bool IsAvailable() { return false; }

		public static void Show() { }

		public static void SetDisplayListener(AdDisplayListener displayListener) { }
	}

	public static class HZInterstitialAd
	{
		public static void Fetch() { }
	}
}
