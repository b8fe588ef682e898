// Stand-in for the online tournament service, which can't be had here: it prints what it would be
// told, and answers a reported death as the service's end of a tournament does.
using UnityEngine;

public static class NextPeerManager
{
	public static bool gameStart;

	public static void FLG_ShowAds()
	{
		Debug.Log("NextPeer: the tournament ads would show now");
	}

	public static void NextPeer_OnDeath(int score)
	{
		Debug.Log("NextPeer: score " + score + " reported to the tournament");
		Main.Instance.mainstate = Main.MainStates.GAMEOVER;
	}
}
