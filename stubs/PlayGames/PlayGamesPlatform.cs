// Stand-in for the Play Games sign-in and leaderboard service: a local player who is signed in on
// Authenticate, and leaderboards kept in memory. There is no UI; showing a board prints its scores.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {

	public class PlayGamesPlatform : ISocialPlatform {
		public static bool DebugLogEnabled;
		public static PlayGamesPlatform Instance { get; private set; }

		readonly Player player = new Player ();
		readonly Dictionary<string, List<long>> boards = new Dictionary<string, List<long>> ();

		public ILocalUser localUser { get { return player; } }

		/// <summary>Makes a new platform the active one of Social.</summary>
		public static PlayGamesPlatform Activate () {
			Instance = new PlayGamesPlatform ();
			Social.Active = Instance;
			return Instance;
		}

		/// <summary>Keeps the score on the board while signed in, and answers whether it was kept.</summary>
		public void ReportScore (long score, string board, Action<bool> callback) {
			if (player.authenticated) {
				Scores (board).Add (score);
			}
			callback (player.authenticated);
		}

		public List<long> Scores (string board) {
			if (!boards.ContainsKey (board)) {
				boards[board] = new List<long> ();
			}
			return boards[board];
		}

		public void ShowLeaderboardUI (string board) {
			Debug.Log ("Leaderboard " + board + ": " + string.Join (", ", Scores (board)));
		}

		public void SignOut () {
			player.authenticated = false;
		}

		class Player : ILocalUser {
			public bool authenticated { get; set; }

			public void Authenticate (Action<bool> callback) {
				authenticated = true;
				callback (true);
			}
		}
	}
}

namespace GooglePlayGames.BasicApi {
}
