// Stand-in for the sign-in and leaderboard service behind TGSocial: nobody is signed in; scores and leaderboards are only logged.
using System;
using UnityEngine;

/// <summary>
/// Sits on the persistent BrilaNia object. No player ever signs in here: no name, no avatar, a high
/// score of 0 with no rank (int.MaxValue), and onUpdatedSocialInformation is never raised.
/// </summary>
public class TGSocial : MonoBehaviour
{
	/// <summary>The signed-in player's best score on the leaderboard and its rank (int.MaxValue when unranked).</summary>
	public class UserScore
	{
		public long score_number;
		public int rank = int.MaxValue;
	}

	public event Action<Texture2D, string> onUpdatedSocialInformation;

	public bool userIsLoggedIn
	{
		get { return false; }
	}

	public string GetUserName()
	{
		return string.Empty;
	}

	public Texture2D GetUserAvatar()
	{
		return null;
	}

	public UserScore GetUserHighScore()
	{
		return new UserScore();
	}

	public void ReportScore(long score)
	{
		Debug.Log("TGSocial: score " + score + " not reported, nobody is signed in.");
	}

	public void ShowLeaderboard()
	{
		Debug.Log("TGSocial: leaderboard not shown, nobody is signed in.");
	}
}
