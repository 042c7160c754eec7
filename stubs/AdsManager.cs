// Stand-in for the ad service: no ad is shown; each call is printed.
using System;

public static class AdsManager
{
	public static void ShowBanner ()
	{
		Console.WriteLine("AdsManager.ShowBanner");
	}

	public static void HideBanner ()
	{
		Console.WriteLine("AdsManager.HideBanner");
	}

	public static void ShowHeyzapInterstitial ()
	{
		Console.WriteLine("AdsManager.ShowHeyzapInterstitial");
	}
}
