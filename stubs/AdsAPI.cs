// Stand-in for the ad network, which can't be had here: it prints what would show. No ad is shown
// and nothing is earned.
using UnityEngine;

public class AdsAPI
{
	static AdsAPI instance = new AdsAPI();
	public static AdsAPI Instance { get { return instance; } }

	public void ShowAllAds(string placement)
	{
		Debug.Log("AdsAPI: the " + placement + " ads would show now");
	}
}
