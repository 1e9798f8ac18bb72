using UnityEngine;

/// <summary>
/// The game's link to Google Play Games through Social. Lives in the first scene and survives scene
/// loads.
/// </summary>
public class Google_PlayGameServices_AdMob : MonoBehaviour
{
	static Google_PlayGameServices_AdMob instance;

	public static Google_PlayGameServices_AdMob Instance {
		get {
			return instance;
		}
	}

	void Awake ()
	{
		instance = this;
		DontDestroyOnLoad (transform.gameObject);
	}

	public void UnlockAchievement (string id)
	{
		Social.ReportProgress (id, 100.0f, (bool success) => {
		});
	}

	public void ShowAchievements ()
	{
		Social.ShowAchievementsUI ();
	}

	public void ShowLeaderboards ()
	{
		Social.ShowLeaderboardUI ();
	}
}
