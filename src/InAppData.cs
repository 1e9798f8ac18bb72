using UnityEngine;

/// <summary>
/// The player's saved progress (coins, levels, kill counts), kept in PlayerPrefs. Lives in the first
/// scene and survives scene loads.
/// </summary>
public class InAppData : MonoBehaviour
{
	static InAppData instance;

	public static InAppData Instance {
		get {
			return instance;
		}
	}

	void Awake ()
	{
		instance = this;
		DontDestroyOnLoad (transform.gameObject);
	}

	public int GetCoins ()
	{
		return PlayerPrefs.GetInt ("Coins");
	}

	// Negative to spend.
	public void AddCoins (int coins)
	{
		PlayerPrefs.SetInt ("Coins", GetCoins () + coins);
	}

	// 0 on a first run.
	public int GetLevelCompleted ()
	{
		return PlayerPrefs.GetInt ("LevelCompleted");
	}

	public void SetLevelCompleted (int level)
	{
		PlayerPrefs.SetInt ("LevelCompleted", level);
	}

	public int getCurrentLevel ()
	{
		return PlayerPrefs.GetInt ("CurrentLevel");
	}

	public void setCurrentLevel (int level)
	{
		PlayerPrefs.SetInt ("CurrentLevel", level);
	}

	// The kill setters add their argument to the stored count.
	public void SetWorld1ZombiesKilled (int kills)
	{
		AddTo ("World1ZombiesKilled", kills);
	}

	public void SetWorld2ZombiesKilled (int kills)
	{
		AddTo ("World2ZombiesKilled", kills);
	}

	public void SetWorld3ZombiesKilled (int kills)
	{
		AddTo ("World3ZombiesKilled", kills);
	}

	public void SetTotalZombiesKilled (int kills)
	{
		AddTo ("TotalZombiesKilled", kills);
	}

	void AddTo (string key, int amount)
	{
		PlayerPrefs.SetInt (key, PlayerPrefs.GetInt (key) + amount);
	}
}
