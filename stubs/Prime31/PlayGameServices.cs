// Stand-in for the Prime31 Play Game Services plugin: a local player signs in, and each board
// keeps the scores submitted to it. No server is asked.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31 {

	public static class PlayGameServices {
		static bool signedIn;
		static readonly Dictionary<string, List<long>> boards = new Dictionary<string, List<long>>();

		public static void authenticate() {
			signedIn = true;
			// Sign-in succeeds at once, and its event fires before authenticate returns. The
			// plugin itself signs in through Google Play Games and reports the result later.
			GPGManager.authenticationSucceeded("local player");
		}

		public static bool isSignedIn() => signedIn;

		public static void submitScore(string leaderboardId, long score, string tag) {
			if (!boards.ContainsKey(leaderboardId)) boards[leaderboardId] = new List<long>();
			boards[leaderboardId].Add(score);
			GPGManager.submitScoreSucceeded(leaderboardId, new Dictionary<string, object> { { "score", score } });
		}

		public static void showLeaderboards() {
			foreach (var board in boards) {
				board.Value.Sort((a, b) => b.CompareTo(a));
				Debug.Log("Leaderboard " + board.Key + ": " + string.Join(", ", board.Value));
			}
			if (boards.Count == 0) Debug.Log("Leaderboards: no score yet");
		}
	}

	public static class GPGManager {
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;
		public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
		public static event Action<string, string> submitScoreFailedEvent;

		internal static void authenticationSucceeded(string playerId) { authenticationSucceededEvent?.Invoke(playerId); }
		internal static void submitScoreSucceeded(string leaderboardId, Dictionary<string, object> report) { submitScoreSucceededEvent?.Invoke(leaderboardId, report); }
	}
}
