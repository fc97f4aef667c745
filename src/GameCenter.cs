using UnityEngine;
using System;

#if UNITY_IOS || UNITY_TVOS
using UnityEngine.SocialPlatforms.GameCenter;
#endif

public class GameCenter : MonoBehaviour
{
	public static GameCenter Static;

	public delegate  void Action();
	public static Action<bool> onAuthenticated = delegate {};
	static bool isAuthent = false;

	void Start()
	{
		Static = this;
		Debug.Log(Social.localUser.authenticated);

		if (!isAuthent)
		{
			Social.localUser.Authenticate(HandleAuthenticated);
		}
	}

	void Update ()
	{

	}

	void HandleAuthenticated(bool success)
	{
		Debug.Log ("*** HandleAuthenticated: success = " + success);  

		if (success)
		{
			isAuthent = true;
			onAuthenticated(success);
		}
	}

	public void ReportScore(string leaderboardId, long score)
	{
		if (isAuthent)
		{
			Social.ReportScore(score, leaderboardId, HandleScoreReported);
		}
	}

	public void HandleScoreReported(bool success)
	{
		Debug.Log("*** HandleScoreReported: success = " + success);
	}

	public void GetAchievement (string achievementID, double progress)
	{
		if (isAuthent)
		{
			Social.ReportProgress(achievementID, progress, HandleAchievementReported);
		}
	}

	public void HandleAchievementReported (bool success)
	{
		Debug.Log("*** HandleScoreReported: success = " + success);
	}

	public void ShowLeaderboard ()
	{
		if (isAuthent)
		{
			Social.ShowLeaderboardUI();
		}
		else
		{
			Debug.Log("***** show leaderboard fail because is not authenticated");
		}
	}

	public void ShowAchievement ()
	{
		if (isAuthent)
		{
			Social.ShowAchievementsUI();
		}
		else
		{
			Debug.Log("***** show achievement fail because is not authenticated");
		}
	}
}
