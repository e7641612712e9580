// Stand-in for the Google Play Games plugin (GooglePlayGames), not its code: no network; as the social
// platform its local user signs in at once and every report succeeds; each call prints one line.
using System;
using UnityEngine;

namespace GooglePlayGames {

	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		private static PlayGamesPlatform instance = new PlayGamesPlatform ();
		private bool bSignedIn;

		public static void Activate () {
			Debug.Log ("PlayGamesPlatform.Activate");
			Social.Active = instance;
		}

		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get { return bSignedIn; } }

		public void Authenticate (Action<bool> callback) {
			Debug.Log ("PlayGamesPlatform.Authenticate");
			bSignedIn = true;
			callback (true);
		}

		public void ShowLeaderboardUI (string board) {
			Debug.Log ("PlayGamesPlatform.ShowLeaderboardUI " + board);
		}

		public void ReportScore (long score, string board, Action<bool> callback) {
			Debug.Log ("PlayGamesPlatform.ReportScore " + score + " " + board);
			callback (true);
		}

		public void ReportProgress (string achievement, double progress, Action<bool> callback) {
			Debug.Log ("PlayGamesPlatform.ReportProgress " + achievement + " " + progress);
			callback (true);
		}

		public void ShowAchievementsUI () {
			Debug.Log ("PlayGamesPlatform.ShowAchievementsUI");
		}
	}
}
