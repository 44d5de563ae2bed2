// Stand-in for the Prime31 Facebook and Twitter plugins. No network is asked: the host plays the
// player's log-in (FacebookAndroid.login, TwitterAndroid.login), a share posts its data here and a
// status update is printed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31 {

	public class P31Error {
		public string message { get; set; }
		public override string ToString() => message;
	}

	public static class FacebookAndroid {
		static bool initialized;
		static int posts;

		public static void init(bool printDebugLogs) { initialized = true; }

		// host: the player logs in to Facebook.
		public static void login() {
			if (initialized) FacebookManager.sessionOpened();
			else FacebookManager.loginFailed(new P31Error { message = "Facebook is not initialized" });
		}

		public static void showFacebookShareDialog(Dictionary<string, object> parameters) {
			foreach (var field in parameters) Debug.Log("Facebook share " + field.Key + ": " + field.Value);
			FacebookManager.shareDialogSucceeded("post_" + ++posts);
		}
	}

	public static class FacebookManager {
		public static event Action sessionOpenedEvent;
		public static event Action<P31Error> loginFailedEvent;
		public static event Action<string> shareDialogSucceededEvent;
		public static event Action<P31Error> shareDialogFailedEvent;

		internal static void sessionOpened() { sessionOpenedEvent?.Invoke(); }
		internal static void loginFailed(P31Error error) { loginFailedEvent?.Invoke(error); }
		internal static void shareDialogSucceeded(string postId) { shareDialogSucceededEvent?.Invoke(postId); }
	}

	public static class TwitterAndroid {
		static bool initialized;

		public static void init(string consumerKey, string consumerSecret, string callbackUrlScheme) { initialized = true; }

		// host: the player logs in to Twitter.
		public static void login() {
			if (initialized) TwitterManager.loginSucceeded("player");
			else TwitterManager.loginFailed("Twitter is not initialized");
		}

		public static void postStatusUpdate(string status) { Debug.Log("Twitter status: " + status); }
	}

	public static class TwitterManager {
		public static event Action<string> loginSucceededEvent;
		public static event Action<string> loginFailedEvent;

		internal static void loginSucceeded(string username) { loginSucceededEvent?.Invoke(username); }
		internal static void loginFailed(string error) { loginFailedEvent?.Invoke(error); }
	}
}
