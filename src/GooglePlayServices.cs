/*
 * Connects to Google Play Games and reports progress. On a menu load not coming back from a level,
 * it activates the platform, signs the user in and unlocks each achievement whose score threshold
 * Levels.Score has reached. LeaderboardShow reports ten times the score and opens the leaderboard
 * UI.
 */
using UnityEngine;
using System.Collections;
using GooglePlayGames;

public class GooglePlayServices : MonoBehaviour {

	public Levels Levels;
	string[] achievement;
	string leaderboard = "YOUR_LEADERBOARD_ID";
	public int ScoreLead;
	public int i;
	
	void Awake()
	{
		// AchievementGet picks one of these five entries through the field i.
		achievement = new string[5];

		achievement[0] = "YOUR_ACHIEVEMENT_ID_1";
		achievement[1] = "YOUR_ACHIEVEMENT_ID_2";
		achievement[2] = "YOUR_ACHIEVEMENT_ID_3";
		achievement[3] = "YOUR_ACHIEVEMENT_ID_4";
		achievement[4] = "YOUR_ACHIEVEMENT_ID_5";

	}

	IEnumerator WaitSomeSeconds()
	{
		yield return new WaitForSeconds (0f);
		GooglePlayGames.PlayGamesPlatform.Activate();
		Social.localUser.Authenticate((bool success) => {
			if (success) {
				Debug.Log("You've successfully logged in");
				AchievementCheck();
			} else {
				Debug.Log("Login failed for some reason");
			}
		});
	}
	void Start () {
		
		// Skipped when PlayerOnLevel is 1, that is, when returning from a level with Escape.
		if (PlayerPrefs.GetInt ("PlayerOnLevel") == 0) {
			ActivateGPS();
		}
	}

	public void ActivateGPS () {
		StartCoroutine ("WaitSomeSeconds");		
	}
	
	public void AchievementCheck () {
		
		// Checks are cumulative: a score of 300 reports indices 0, 1 and 2 in turn, each through
		// the shared field i.
		if (Levels.Score >= 50) {
			i = 0;
			AchievementGet();
		}
		if (Levels.Score >= 100) {
			i = 1;
			AchievementGet();
		}
		if (Levels.Score >= 250) {
			i = 2;
			AchievementGet();
		}
		if (Levels.Score >= 500) {
			i = 3;
			AchievementGet();
		}
		if (Levels.Score >= 1000) {
			i = 4;
			AchievementGet();
		}
	}
	
	public void LeaderboardShow () {
		// Signed-out users get the leaderboard UI with no score report; signed-in users get it
		// from the report callback, whatever the result.
		if (Social.localUser.authenticated == false)
		((PlayGamesPlatform) Social.Active).ShowLeaderboardUI(leaderboard);
		// The reported value is the score times ten, rounded down.
		ScoreLead = Mathf.FloorToInt (Levels.Score * 10);
		if (Social.localUser.authenticated) {
			Social.ReportScore (ScoreLead, leaderboard, (bool success) => {
				if (success) {
					((PlayGamesPlatform) Social.Active).ShowLeaderboardUI(leaderboard);
				} else {
					((PlayGamesPlatform) Social.Active).ShowLeaderboardUI(leaderboard);
				}
			});
		}
	}
	
	public void AchievementShow () {
		Social.ShowAchievementsUI();
	}
	
	public void AchievementGet () {
		// Progress 100 marks the achievement complete; nothing is reported while signed out.
		if (Social.localUser.authenticated)
		Social.ReportProgress (achievement[i], 100.0f, (bool success) => {
			if(success) {
				Debug.Log("You've successfully logged in");
			} else {
				Debug.Log("Login failed for some reason");
			}
		});		
	}
}
