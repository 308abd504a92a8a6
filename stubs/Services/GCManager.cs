// Stand-in for the sign-in and leaderboard service (sign-in can't be reached here): never signed
// in, so nothing shows and nothing is submitted.
using UnityEngine;

public class GCManager : SingeltonBase<GCManager>
{
	public void ShowLeaderBoard() { NotSignedIn("leaderboard"); }

	public void GoogleSignIn() { NotSignedIn("sign-in"); }

	public void ShowAchievements() { NotSignedIn("achievements"); }

	public void ValidateScore(long vehiclesParked, long coinsCollected) { NotSignedIn("score " + vehiclesParked + ", " + coinsCollected); }

	public void ValidateAchievement() { NotSignedIn("achievement"); }

	private void NotSignedIn(string request)
	{
		Debug.Log("[sign-in] not signed in: " + request + " not sent");
	}
}
