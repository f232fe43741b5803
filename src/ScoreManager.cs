using UnityEngine;

/// <summary>
/// Scores a finished level on the scale of GameData.highScores and keeps the best stars per level.
/// </summary>
public class ScoreManager {

	// Stars of the level just finished.
	public static float currentScore;

	/// <summary>
	/// The score is 1 - sqrt(seconds used / maxTime); at or above the level's par gives 3 stars, at or
	/// above half of it 2, else 1, less one star per damage taken, never below 1.
	/// </summary>
	public static void SetStars (int secondsLeft, int damageTaken, int level) {
		// Worked in double, as the par values were, so that a par time scores exactly par.
		float score = (float)(1 - System.Math.Sqrt ((GameData.maxTime - secondsLeft) / (double)GameData.maxTime));
		float par = GameData.highScores [level];
		int stars = (score >= par) ? 3 : (score >= par / 2) ? 2 : 1;
		currentScore = Mathf.Max (1, stars - damageTaken);

		// TotalStars grows only by what the level's best improved.
		int best = PlayerPrefs.GetInt ("StarsFor" + level, 0);
		if (currentScore > best) {
			PlayerPrefs.SetInt ("StarsFor" + level, (int)currentScore);
			PlayerPrefs.SetInt ("TotalStars", PlayerPrefs.GetInt ("TotalStars", 0) + (int)currentScore - best);
		}
	}
}
