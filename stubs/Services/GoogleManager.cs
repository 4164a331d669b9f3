// Stand-in for the game's GoogleManager (Google Play Games sign-in, leaderboards, achievements): answers locally, prints.
using UnityEngine;

public class GoogleManager : Singleton<GoogleManager>
{
	public delegate void LoginResult(bool succeed);

	private const string SignedInKey = "GooglePlaySignedIn";
	private const string Account = "player@local";

	// Signed-in state is kept in PlayerPrefs, as Play Games keeps the account between runs.
	public bool IsConnected()
	{
		return PlayerPrefs.GetInt(SignedInKey, 0) == 1;
	}

	public void Login(LoginResult loginResult)
	{
		PlayerPrefs.SetInt(SignedInKey, 1);
		Debug.Log("[google] signed in as " + Account);
		if (loginResult != null) loginResult(true);
	}

	public void Logout()
	{
		PlayerPrefs.SetInt(SignedInKey, 0);
		Debug.Log("[google] signed out");
	}

	public string GetAccount()
	{
		return IsConnected() ? Account : string.Empty;
	}

	public void ShowLeaderboard()
	{
		Debug.Log(IsConnected() ? "[google] leaderboard shown" : "[google] leaderboard: not signed in");
	}

	public void ShowAchievement()
	{
		Debug.Log(IsConnected() ? "[google] achievements shown" : "[google] achievements: not signed in");
	}

	// Reports the best scores when signed in (called on every score save).
	public void SubmitScore()
	{
		if (!IsConnected()) return;
		Debug.Log("[google] scores submitted: normal " + UserManager.Instance.NormalModeBestScore + ", item " + UserManager.Instance.ItemModeBestScore);
	}

	public void UnlockAchievement()
	{
		if (!IsConnected()) return;
		Debug.Log("[google] achievements checked");
	}
}
