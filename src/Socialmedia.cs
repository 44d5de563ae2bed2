/*
 * Connects the game to Facebook and Twitter and rewards the player with coins. Start initializes
 * both plugins and subscribes handlers to their manager events. When a Facebook session opens, a
 * share dialog is shown, and a successful share logs an analytics screen and adds 100 to the
 * stored total_coins. A Twitter login success logs a screen, adds 50 coins and posts a status. The
 * object is kept across scene loads.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using Prime31;

public class Socialmedia : MonoBehaviour {

	private GoogleAnalyticsV3 googleAnalytics;
	// Use this for initialization
	void Start () {
		//facebook intialize
		FacebookAndroid.init(true);
		FacebookManager.sessionOpenedEvent += sessionOpenedEvent;
		FacebookManager.loginFailedEvent += loginFailedEvent;
		FacebookManager.shareDialogSucceededEvent += shareDialogSucceededEvent;
		FacebookManager.shareDialogFailedEvent += shareDialogFailedEvent;

		//twitter intialize
		TwitterAndroid.init("YOUR_TWITTER_CONSUMER_KEY","YOUR_TWITTER_CONSUMER_SECRET","twitterplugin");
		TwitterManager.loginSucceededEvent += loginSucceeded;
		TwitterManager.loginFailedEvent += loginFailed;
		// Keeping this object across scene loads keeps the subscribed handlers alive for callbacks
		// that arrive later.
		DontDestroyOnLoad(this.gameObject);
	}

	//called when soucial network is facebook
	void sessionOpenedEvent()
	{
		Debug.Log( "Successfully logged in to Facebook" );

		var postData = new Dictionary<string,object>()
		{
			{ "contentURL","https://play.google.com/store/apps/details?id=com.ixrivan.aircraftfighter" },
			{ "title","Dare to beat my scores in Giant Alien Spaceship...." },
			{ "imageURL", "http://www.ixrivan.com/wp-content/uploads/2016/01/alien_spaceship_war_icon_28012016.png" },
			{ "description", "Play the Giant Alien Spaceship & beat my scores...." }
		};
		FacebookAndroid.showFacebookShareDialog(postData);

	}
	void loginFailedEvent( P31Error error )
	{
		Debug.Log( "Facebook login failed: " + error);
	}
	//called when  facebook sharing succed
	void shareDialogSucceededEvent( string postId )
	{
		// Needs an object named GAv3 with this component in the loaded scene, since it is looked
		// up on each call.
		googleAnalytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();  
		googleAnalytics.LogScreen("Facebook shared");	
 		// A missing key reads as 0, so the first share stores 100.
 		PlayerPrefs.SetInt("total_coins",PlayerPrefs.GetInt("total_coins")+100);
		Debug.Log( "shareDialogSucceededEvent: " + postId );
	}
	//called when  facebook sharing failed
	void shareDialogFailedEvent( P31Error error )
	{
		Debug.Log( "shareDialogFailedEvent: " + error );
	}
	//Post status on twitter
	public static void postontwitter()
	{
		// Static, so it can be called without an instance; the text and link are joined by the
		// platform newline.
		TwitterAndroid.postStatusUpdate("Play Giant Alien Spaceship..." + Environment.NewLine + "https://play.google.com/store/apps/details?id=com.ixrivan.aircraftfighter");
	}
	//twitter interlized
	void twitterInitializedEvent()
	{
		Debug.Log( "twitter Initialized Event" );
	}

	//twitter login function
	void loginSucceeded( string username )
	{
		googleAnalytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();  
		googleAnalytics.LogScreen("Twitter shared");
		Debug.Log( "Successfully logged in to Twitter: " + username );
		// The 50 coins are added on each login success, before the status is posted.
		PlayerPrefs.SetInt("total_coins",PlayerPrefs.GetInt("total_coins")+50);
		postontwitter();
	}
	//twitter login failed function
	void loginFailed( string error )
	{
		Debug.Log( "Twitter login failed: " + error );
	}
}
