// Stand-in for the ads service (no ad network here): it shows no ad, it prints that one would show.
using UnityEngine;

public class AdsManager : SingeltonBase<AdsManager>
{
	public void DisplayAd()
	{
		if (UserPrefs.isIgnoreAds)
		{
			return;
		}
		Debug.Log("[ads] an ad shows");
	}

	public void removeAds()
	{
		UserPrefs.isIgnoreAds = true;
		UserPrefs.Save();
	}

	public void RequestForMopubAd()
	{
		Debug.Log("[ads] ad requested");
	}
}
