using UnityEngine;

/// <summary>
/// Preferences
/// Singleton
///
/// - Awake loads the saved values from PlayerPrefs; SaveConfigs writes them back.
/// - noadd and doubleGas stand for bought extras: they start at 0 and are not read from PlayerPrefs.
/// - InsertScore; adds a run's coins to totalScore and to the best-first score table.
/// </summary>
public class Preferences : MonoBehaviour
{
	static Preferences instance;
	public static Preferences Instance { get { return instance; } }

	public int noadd;
	public int doubleGas;
	public int totalScore;
	public bool musicEnabled;
	public int[] score = new int[3];
	public int playerIndex;
	// Seconds a battery lasts.
	public float batterytime = 10f;

	void Awake()
	{
		instance = this;
		totalScore = PlayerPrefs.GetInt("totalScore", 0);
		musicEnabled = PlayerPrefs.GetInt("musicEnabled", 1) == 1;
		playerIndex = PlayerPrefs.GetInt("playerIndex", 0);
		for (int i = 0; i < score.Length; i++)
			score[i] = PlayerPrefs.GetInt("score" + i, 0);
	}

	public void SaveConfigs()
	{
		PlayerPrefs.SetInt("totalScore", totalScore);
		PlayerPrefs.SetInt("musicEnabled", musicEnabled ? 1 : 0);
		PlayerPrefs.SetInt("playerIndex", playerIndex);
		for (int i = 0; i < score.Length; i++)
			PlayerPrefs.SetInt("score" + i, score[i]);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The coins take the place of the first lower score and push the rest down; the lowest falls off.
	/// </summary>
	public void InsertScore(int coins)
	{
		totalScore += coins;
		for (int i = 0; i < score.Length; i++)
		{
			if (coins > score[i])
			{
				int lower = score[i];
				score[i] = coins;
				coins = lower;
			}
		}
	}
}
