using UnityEngine;

/// <summary>
/// Counts the level's time down. When it runs out, an accepted challenge is lost.
/// </summary>
public class LevelTimer : MonoBehaviour
{
	public float timeLeft;

	void Start()
	{
		timeLeft = Constants.timePerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1];
	}

	void Update()
	{
		if (timeLeft > 0)
		{
			timeLeft -= Time.deltaTime;
			if (timeLeft <= 0)
			{
				timeLeft = 0;
				Constants.ChallengeState = false;
			}
		}
	}

	// GameManager.AddTime sends this; the challenge's Accept button takes 20 seconds off.
	void AddTime(float seconds)
	{
		timeLeft += seconds;
	}
}
