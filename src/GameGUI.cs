/*
 * Runs the in-game HUD and forwards control button presses to the Player and PlayerMovement
 * components on the object tagged Player. It resets the per-run static score, coin and kill
 * counters, then shows or hides the laser and bomb buttons from the selected ship and the
 * PlayerPrefs stocks. During play, setScore and setCoin raise the counters. The pause popup and
 * gameOver read them, and gameOver adds the run's coins and score to the stored PlayerPrefs
 * totals. Time.timeScale is 0 while paused or over and is set back to 1 before any scene load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Collections;



/// <summary>
/// to control all the in game actions
/// </summary>
public class GameGUI : MonoBehaviour {

	Player player;
	PlayerMovement movement;
	public GameObject bomb_button;
	public GameObject laser_button;
	public GameObject gameover_popup;
	public GameObject gameover_buttons;
	public GameObject pause_popup;
	public GoogleAnalyticsV3 googleAnalytics;

	public int[] lasers;
	public int[] bombs;

	public Slider healthbar;
	/// <summary>
	/// These are static so other scripts in the scene share them; initializeValues zeroes them at
	/// the start of each run.
	/// </summary>
	public static int total_coins;
    public static int total_score;
	public static int enemy_killed;

	public Text score_text;
	public Text coin_text;
	public Text gEnemytext;
	public Text gCointext;
	public Text gScoretext;
	public Text lasertext;
	public Text bombtext;

	public Text pCointext;
	public Text pScoretext;
    
	[HideInInspector]
	public bool is_gameOver;

	private bool is_pause;
	private AudioSource audio; //for background music


     public SimpleGoogleAdmobScript adManager;

	// initialize all values including ship and weapons
	void Start () {
		adManager.HideBanner ();
		initializeValues ();
		initializeShip_weapons ();
		// Both components must be on the object tagged Player; the control handlers below call
		// through these references.
		player = GameObject.FindGameObjectWithTag ("Player").GetComponent<Player> ();
		movement = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerMovement> ();

		//to mute game
		if (PlayerPrefs.GetInt ("sound") == 0)
			AudioListener.volume = 0;
		else {
			AudioListener.volume = 1f;
		}

        googleAnalytics.LogScreen("Game Play");
	}



	void Update()
	{
	}


	/* To initialize score,coins health etc
	*/
	void initializeValues()
	{
		healthbar.value = 1;
		total_coins = 0;
		total_score = 0;
		enemy_killed = 0;
		coin_text.text = "" + 0;
		score_text.text = "" + 0;
		lasertext.text = PlayerPrefs.GetInt ("total_laser").ToString ();
		bombtext.text = PlayerPrefs.GetInt ("total_missile").ToString ();
		is_gameOver = false;
		audio = GetComponent<AudioSource> ();
		if (PlayerPrefs.GetInt ("sound") == 0)
			audio.Stop ();
		else {
			audio.Play ();
		}
	}


	/* To initialize ship weapons
	 * */
	void initializeShip_weapons()
	{
		// The saved ship index selects an entry in lasers and bombs, so both arrays need at least
		// index+1 entries. A zero entry means the ship lacks that weapon, so the button and the
		// counter's parent are both hidden. Otherwise, only the button is hidden when the saved
		// stock is below 1.
		int i = PlayerPrefs.GetInt ("selected_ship");
        if (lasers [i] == 0) {
			laser_button.SetActive (false);
            lasertext.transform.parent.gameObject.SetActive(false);
		} else if (PlayerPrefs.GetInt ("total_laser") < 1) {
			laser_button.SetActive (false);
		}
		if (bombs [i] == 0) {
			bomb_button.SetActive (false);
            bombtext.transform.parent.gameObject.SetActive(false);
		} else if(PlayerPrefs.GetInt ("total_missile") <1){
			bomb_button.SetActive (false);
		}
	}



	/* To increase global score and enemy killed
	 * */
	public void setScore(int score)
	{
		total_score += score;
		// Each call counts one kill, whatever the score amount.
		enemy_killed += 1;	
		score_text.text = "" + total_score;
	}



	/* to increase global value coin/coins
	 * */
	public void setCoin(int coin)
	{
		total_coins+= coin; 
		coin_text.text = "" + total_coins;
	}


	/* To display game over menu
	 * */
	public void gameOver()
	{
		Time.timeScale = 0;
		gEnemytext.text = ""+enemy_killed;
		gCointext.text = ""+total_coins;
		gScoretext.text =""+total_score;
		gameover_popup.SetActive (true);
		print ("total coins" + total_coins);
        // to save total amount of coins in player prefs
		PlayerPrefs.SetInt ("total_coins", PlayerPrefs.GetInt ("total_coins") + total_coins);

        // Convert.ToInt64 rounds the seconds to the nearest whole number, with halves going to the
        // even value: 12.5 becomes 12 and 12.7 becomes 13.
        long time = System.Convert.ToInt64 (Time.timeSinceLevelLoad);

		googleAnalytics.LogTiming ("GamePlay", time, "GamePlay", "GamePlay");
		// The run's score is added to the stored Best_score rather than compared with it; for
		// example, a stored 40 and a run of 15 leave 55.
		PlayerPrefs.SetInt ("Best_score", PlayerPrefs.GetInt ("Best_score") + total_score);
		
        // time is stopped, so the 3 seconds are counted in real time
        StartCoroutine (showButtons ());
	}

	IEnumerator showButtons ()
	{
		yield return new WaitForSecondsRealtime (3);
		gameover_buttons.SetActive (true);
	}


	//---------------------------------
	//onclick events for Game over popup
	//---------------------------------
	public void restart_pressed()
	{
		// timeScale is global and survives scene loads, so it is reset here or the reloaded scene
		// would start frozen.
		Time.timeScale = 1;
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);	
	}

	public void home_pressed()
	{
		Time.timeScale = 1;
		//if game is paused => save the score
		if (is_pause)
		{
			PlayerPrefs.SetInt("Best_score",PlayerPrefs.GetInt("Best_score") + total_score);
		}
		SceneManager.LoadScene(1);
	}

    //---------------------------------
    //onclick events for Pause popup
    //---------------------------------

    public void resume_pressed()
	{
		Time.timeScale = 1;
		is_pause = false;
		pause_popup.SetActive (false);
	}

	public void pause_pressed()
	{
		Time.timeScale = 0;
		is_pause = true;
		// The popup shows the static totals as they stand at the moment of pausing.
		pCointext.text = ""+total_coins;
		pScoretext.text = ""+ total_score;
		pause_popup.SetActive (true);
	}




	/* On click methods to control player
	 * */
	public void move()
	{
		movement.setPosition ();
	}

	public void moveUp_Pressed()
	{
		player.moveup_Pressed ();
	}

	public void moveDown_Pressed()
	{
		player.movedown_Pressed ();
	}

	public void moveRight_Pressed()
	{
		player.moveright_Pressed ();
	}

	public void moveLeft_Pressed()
	{
		player.moveleft_Pressed ();
	}

	public void moveNormal_Pressed()
	{
		player.movenormal ();
	}

	public void gunUp_pressed()
	{
		print ("GUI up gun");
		player.gunUp_pressed ();
	}

	public void gunDown_pressed()
	{
		print ("GUI down gun");
		player.gunDown_pressed ();
	}

	public void gunNormal_pressed()
	{
		player.gunnormal ();
	}

	public void fire_pressed()
	{
		player.bulletFire ();
	}

	public void bomb_pressed()
	{
		player.bombFire ();
		// Each use takes one from the saved missile stock, and at zero the button is hidden.
		PlayerPrefs.SetInt ("total_missile",PlayerPrefs.GetInt ("total_missile")-1);
		bombtext.text = PlayerPrefs.GetInt ("total_missile").ToString ();
		if (PlayerPrefs.GetInt ("total_missile") == 0) {			
			bomb_button.SetActive (false);
		}
	}

	public void laser_pressed()
	{
		player.laserfire ();
		// Same pattern as bombs, using the saved laser stock.
		PlayerPrefs.SetInt ("total_laser",PlayerPrefs.GetInt ("total_laser")-1);
		lasertext.text = PlayerPrefs.GetInt ("total_laser").ToString ();
		if (PlayerPrefs.GetInt ("total_laser") == 0) {
			laser_button.SetActive (false);
		}
	}

	public void activeSheild_Pressed()
	{
		player.activatesheild ();
	}

}
