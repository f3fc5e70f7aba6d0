// Stand-in for the studio's ad service (RequestElnonorAdsFull): no ads are fetched; it prints what a person
// would see, and the person closes each interstitial at once. Nothing in it can mark the game paid.
using UnityEngine;

public class RequestElnonorAdsFull
{
	public delegate void AdClosedDelegate();
	public static event AdClosedDelegate _mClosedAd;

	static RequestElnonorAdsFull mInstance;

	public static RequestElnonorAdsFull GetInstance()
	{
		if (mInstance == null)
		{
			mInstance = new RequestElnonorAdsFull();
		}
		return mInstance;
	}

	public void ShowBannerAds(bool aIsTop)
	{
		Engine.Print("ad: banner");
	}

	public void HideBannerAd()
	{
		Engine.Print("ad: banner hidden");
	}

	public void ShowInterstitial()
	{
		Engine.Print("ad: interstitial");
		if (_mClosedAd != null)
		{
			_mClosedAd();
		}
	}

	public void ShowMobvistaWallApp()
	{
		Engine.Print("ad: wall app");
	}

	public void ShowHideGiftButton()
	{
	}
}
