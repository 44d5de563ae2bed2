/*
 * Signs the player in to Google Play Game Services and acts on the static show_leaderboard flag
 * raised elsewhere. When the flag is set, it either submits Best_score or just opens the
 * leaderboard. A successful submit records the sent score in PlayerPrefs and then opens the board,
 * so a score is sent again only after Best_score rises past it.
 */
using UnityEngine;
using Prime31;

using System.Security.Cryptography;
using System.Collections.Generic;


/// <summary>
/// Class to manage the leaderboard through Play Game Services.
/// </summary>
	public class GameCenter : MonoBehaviour {
	public static bool show_leaderboard;

	/// <summary>
	/// Short status string written by the authentication and submit handlers; it starts as "none".
	/// </summary>
	public static string text;

	GoogleAnalyticsV3 googleAnalytics;
	
	void Start ()
	{
		// The handlers are attached before authenticate is called so the result event is not
		// missed.
		GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent += authenticationFailedEvent;
		GPGManager.submitScoreFailedEvent += submitScoreFailedEvent;
		GPGManager.submitScoreSucceededEvent += submitScoreSucceededEvent;
		PlayGameServices.authenticate();

		show_leaderboard = false;
		text = "none";
		if (!PlayerPrefs.HasKey ("last_leader_score")) {
			PlayerPrefs.SetInt ("last_leader_score", 0);		
		}


		// The object is kept across scene loads so the subscribed handlers stay alive.
		DontDestroyOnLoad (this.gameObject);

	}

	void Update()
	{
		
		// If the player is not signed in, the flag stays set and the request runs on a later frame
		// once sign-in succeeds.
		if(show_leaderboard && PlayGameServices.isSignedIn())
		{	
			if (PlayerPrefs.GetInt ("Best_score") > PlayerPrefs.GetInt ("last_leader_score")) {
				PlayGameServices.submitScore ("YOUR_LEADERBOARD_ID", PlayerPrefs.GetInt ("Best_score"), string.Empty);
			} else {
				PlayGameServices.showLeaderboards ();
			}
			// The flag is cleared on either path so one request acts only once.
			show_leaderboard = false;
		}

	}

	#region GPG authentication event handlers

	void authenticationSucceededEvent( string param )
	{
		text="A S";
		Debug.Log( "player Authenticated Successfully" );
	}


	void authenticationFailedEvent( string error )
	{
				text = "A F "+error;
				Debug.Log( "player Failed To Authenticate : " + error );
	}

	#endregion


	#region GPG leaderboards and acievements event handlers

	void submitScoreSucceededEvent( string leaderboardId, Dictionary<string,object> scoreReport )
	{
		googleAnalytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
		googleAnalytics.LogScreen("scored shared on leaderboard");

		Debug.Log( "report Score Finished Event " );
		PlayerPrefs.SetInt ("last_leader_score", PlayerPrefs.GetInt ("Best_score"));
		PlayGameServices.showLeaderboards ();

	}
	

	void submitScoreFailedEvent( string leaderboardId, string error )
	{
		text="S F";
		Debug.Log( "report Score Failed Event: " + error );
	}

	#endregion


}
