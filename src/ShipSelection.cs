/*
 * Runs the ship shop. Start seeds default PlayerPrefs keys, and the handlers page through the
 * ships cards one at a time, select a ship, buy ships with coins or through GoogleIAB, and trade
 * coins for lasers and missiles. All persistent state lives in PlayerPrefs: total_coins,
 * total_laser, total_missile, selected_ship, and the ownership flags ship_0 to ship_6. setValues
 * and buyButton_onOff mirror that state into the UI. The private index names the shown card and is
 * shared by paging, select and purchase. Setting the static is_succeed flag makes the next Update
 * rebuild the buy and select buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31;



public class ShipSelection : MonoBehaviour {
	public GameObject menu;
	public GameObject shop;

	public GameObject[] ships;

	/// <summary>
	/// Read at the shown card's index, as are shipPurchase_ids, lasers and bombs, so each of these
	/// arrays needs an entry per ship.
	/// </summary>
	public int[] shipPrice_coins;
	public string[] shipPurchase_ids;

	//note add the respected laser and bomb in the array as the ships are added
	public int[] lasers;
	public int[] bombs;
	public GameObject next;
	public GameObject back;
	public GameObject warning;

	public Text coins_text;
	public Text laser_text;
	public Text bomb_text;
	public static bool is_succeed;
	public GoogleAnalyticsV3 googleAnalytics;

	/// <summary>
	/// The shown card. shop_pressed resets it to 0, and the next and back handlers step it by one.
	/// </summary>
	private int index;
	private AudioSource audio;
	public AudioClip click_sound;
	/// <summary>
	/// Set true when shipBuy_Pressed starts a store purchase; nothing in this class resets it.
	/// </summary>
	public static bool is_clicked = false;
	public SimpleGoogleAdmobScript adManager;

	void Start(){

		// Keys are seeded only when absent, so saved progress survives. A fresh install gets 0
		// coins, 0 missiles, 1 laser, ship 0 selected and owned, and ships 1 to 6 unowned.
		if(!PlayerPrefs.HasKey("total_coins")){
			print ("helloo");
			PlayerPrefs.SetInt("total_coins", 0);
		}
		
		if(!PlayerPrefs.HasKey("Best_score")){
			PlayerPrefs.SetInt("Best_score", 0);
		}
		
		if(!PlayerPrefs.HasKey("total_missile")){
			PlayerPrefs.SetInt("total_missile", 0);
		}
		
		if(!PlayerPrefs.HasKey("total_laser")){
			PlayerPrefs.SetInt("total_laser", 1);
		}
		
		if(!PlayerPrefs.HasKey("selected_ship")){
			PlayerPrefs.SetInt("selected_ship", 0);
		}

		if(!PlayerPrefs.HasKey("ship_0")){
			PlayerPrefs.SetInt("ship_0", 1);
		}

		if(!PlayerPrefs.HasKey("ship_1")){
			PlayerPrefs.SetInt("ship_1", 0);
		}

		if(!PlayerPrefs.HasKey("ship_2")){
			PlayerPrefs.SetInt("ship_2", 0);
		}

		if(!PlayerPrefs.HasKey("ship_3")){
			PlayerPrefs.SetInt("ship_3", 0);
		}

		if(!PlayerPrefs.HasKey("ship_4")){
			PlayerPrefs.SetInt("ship_4", 0);
		}

		if(!PlayerPrefs.HasKey("ship_5")){
			PlayerPrefs.SetInt("ship_5", 0);
		}

		if(!PlayerPrefs.HasKey("ship_6")){
			PlayerPrefs.SetInt("ship_6", 0);
		}

		audio = GetComponent<AudioSource>();
		// Runs after the seeding, so every ship_N flag it reads exists.
		buyButton_onOff();
		googleAnalytics.LogScreen("Shop");

		
	}

	public void shop_pressed(){
		if(PlayerPrefs.GetInt("sound") == 1){
			audio.PlayOneShot(click_sound);
		}
		
		index = 0;
		
		// The shop opens at card 0 with back hidden and next shown, and the saved ship's
		// Selected_text is turned on.
		ships[index].SetActive(true);
		back.SetActive(false);
		next.SetActive(true);
		
		//note hide banner 
		if(PlayerPrefs.GetInt("no_ads") == 0){
			adManager.HideBanner();
		}
		
		for(int i=1; i< ships.Length; i++){
			ships[i].SetActive(false);
		}
		
		select_On(PlayerPrefs.GetInt("selected_ship"));
		
		shop.SetActive(true);
		menu.SetActive(false);
		setValues();
	}

	public void next_Pressed(){
		if(PlayerPrefs.GetInt("sound") == 1){
			audio.PlayOneShot(click_sound);
		}
		
		// With 7 ships, moving from 0 to 1 reveals back, and reaching 6 hides next. Back is
		// re-shown only at 1 because only card 0 hides it.
		if(index < ships.Length-1){
			ships[index].SetActive(false);
			index++;
			ships[index].SetActive(true);
		}
		if(index == ships.Length-1){
			next.SetActive(false);
		}
		else if(index == 1){
			back.SetActive(true);
		}		
		
		
	}

	public void back_Pressed(){
		if(PlayerPrefs.GetInt("sound") == 1){
			audio.PlayOneShot(click_sound);
		}

		if(index > 0){
			ships[index].SetActive(false);
			index--;
			ships[index].SetActive(true);
		}
		if(index == 0){
			back.SetActive(false);
		}
		// Stepping down onto the second-to-last card (5 of 7) re-shows next, which only the last
		// card hides.
		if(index == ships.Length - 2){
			next.SetActive(true);
		}
	}

	public void select_pressed(){
		if(PlayerPrefs.GetInt("sound") == 1){
			audio.PlayOneShot(click_sound);
		}

		// Acts only when the shown card is not already selected: it swaps the Selected_text
		// markers and saves the new index.
		if(PlayerPrefs.GetInt("selected_ship") != index){
			select_On(index);
			// Reads the old selection before the SetInt below overwrites it.
			select_Off(PlayerPrefs.GetInt("selected_ship"));
			
			PlayerPrefs.SetInt("selected_ship", index);
			print ("selected pressed");
		}
	}

	public void shipCoin_pressed(){
		if(PlayerPrefs.GetInt("sound") == 1){
			audio.PlayOneShot(click_sound);
		}
		shipPurchase_Coin();
	}
	
	public void shipBuy_Pressed(){
		if(PlayerPrefs.GetInt("sound") == 1){
			audio.PlayOneShot(click_sound);
		}		

		// Only starts the store flow. Nothing is granted here, and the buttons refresh later
		// through is_succeed.
		GoogleIAB.purchaseProduct(shipPurchase_ids[index]);		

		is_clicked = true;
	}

	public void laserCoin_pressed(){
		if(PlayerPrefs.GetInt("sound") == 1){
			audio.PlayOneShot(click_sound);
		}
		
		// Coin bundles: 1000 coins give 5 lasers here, and 1500 coins give 10 in laserBuy_pressed.
		// The bomb handlers give missiles at the same rates.
		if( PlayerPrefs.GetInt("total_coins") >= 1000 ){
			
			PlayerPrefs.SetInt("total_laser", PlayerPrefs.GetInt("total_laser")  + 5);
			PlayerPrefs.SetInt("total_coins", PlayerPrefs.GetInt("total_coins") - 1000);
			
			setValues();
		}
		else
		{
			warning.SetActive(true);
			// The IsInvoking guard stops repeated failures from queueing extra stop_warning calls,
			// so the warning hides 5 seconds after the first failed tap.
			if(!IsInvoking("stop_warning")){
				Invoke("stop_warning",5);
			}
		}
	}
	
	public void laserBuy_pressed(){
		if(PlayerPrefs.GetInt("sound") == 1){
			audio.PlayOneShot(click_sound);
		}
		
		if( PlayerPrefs.GetInt("total_coins") >= 1500 ){
			
			PlayerPrefs.SetInt("total_laser", PlayerPrefs.GetInt("total_laser")  + 10);
			PlayerPrefs.SetInt("total_coins", PlayerPrefs.GetInt("total_coins") - 1500);
			
			setValues();
		}
		else
		{
			warning.SetActive(true);
			if(!IsInvoking("stop_warning")){
				Invoke("stop_warning",5);
			}
		}
	}

	public void bombCoin_pressed(){
		if(PlayerPrefs.GetInt("sound") == 1){
			audio.PlayOneShot(click_sound);
		}
		
		if( PlayerPrefs.GetInt("total_coins") >= 1000 ){
			
			PlayerPrefs.SetInt("total_missile", PlayerPrefs.GetInt("total_missile")  + 5);
			PlayerPrefs.SetInt("total_coins", PlayerPrefs.GetInt("total_coins") - 1000);
			
			setValues();
		}
		else
		{
			warning.SetActive(true);
			if(!IsInvoking("stop_warning")){
				Invoke("stop_warning",5);
			}
		}
	}
	
	public void bombBuy_pressed(){
		if(PlayerPrefs.GetInt("sound") == 1){
			audio.PlayOneShot(click_sound);
		}
		
		if( PlayerPrefs.GetInt("total_coins") >= 1500 ){
			
			PlayerPrefs.SetInt("total_missile", PlayerPrefs.GetInt("total_missile")  + 10);
			PlayerPrefs.SetInt("total_coins", PlayerPrefs.GetInt("total_coins") - 1500);
			
			setValues();
		}
		else
		{
			warning.SetActive(true);
			if(!IsInvoking("stop_warning")){
				Invoke("stop_warning",5);
			}
		}
	}
	
	public void backscreen_pressed(){
		if(PlayerPrefs.GetInt("sound") == 1){
			audio.PlayOneShot(click_sound);
		}
		menu.SetActive(true);
		shop.SetActive(false);
		
		//note show banner
		if(PlayerPrefs.GetInt("no_ads") == 0){
			adManager.ShowBanner();
		}
	}

	/***********/

	void buyButton_onOff(){
		// A ship_N flag of 0 shows that card's buybuttons and hides Select, and any other value
		// does the reverse. ships needs at least 7 entries, each with a Spaceship_Bg child holding
		// both.
		if(PlayerPrefs.GetInt("ship_0") == 0){
			ships[0].transform.Find("Spaceship_Bg").FindChild("buybuttons").gameObject.SetActive(true);
			ships[0].transform.Find("Spaceship_Bg").FindChild("Select").gameObject.SetActive(false);
		}
		else{
			ships[0].transform.Find("Spaceship_Bg").FindChild("Select").gameObject.SetActive(true);
			ships[0].transform.Find("Spaceship_Bg").FindChild("buybuttons").gameObject.SetActive(false);
		}

		if(PlayerPrefs.GetInt("ship_1") == 0){
			ships[1].transform.Find("Spaceship_Bg").FindChild("buybuttons").gameObject.SetActive(true);
			ships[1].transform.Find("Spaceship_Bg").FindChild("Select").gameObject.SetActive(false);
		}
		else{
			ships[1].transform.Find("Spaceship_Bg").FindChild("Select").gameObject.SetActive(true);
			ships[1].transform.Find("Spaceship_Bg").FindChild("buybuttons").gameObject.SetActive(false);
		}

		if(PlayerPrefs.GetInt("ship_2") == 0){
			ships[2].transform.Find("Spaceship_Bg").FindChild("buybuttons").gameObject.SetActive(true);
			ships[2].transform.Find("Spaceship_Bg").FindChild("Select").gameObject.SetActive(false);
		}
		else{
			ships[2].transform.Find("Spaceship_Bg").FindChild("Select").gameObject.SetActive(true);
			ships[2].transform.Find("Spaceship_Bg").FindChild("buybuttons").gameObject.SetActive(false);
		}

		if(PlayerPrefs.GetInt("ship_3") == 0){
			ships[3].transform.Find("Spaceship_Bg").FindChild("buybuttons").gameObject.SetActive(true);
			ships[3].transform.Find("Spaceship_Bg").FindChild("Select").gameObject.SetActive(false);
		}
		else{
			ships[3].transform.Find("Spaceship_Bg").FindChild("Select").gameObject.SetActive(true);
			ships[3].transform.Find("Spaceship_Bg").FindChild("buybuttons").gameObject.SetActive(false);
		}

		if(PlayerPrefs.GetInt("ship_4") == 0){
			ships[4].transform.Find("Spaceship_Bg").FindChild("buybuttons").gameObject.SetActive(true);
			ships[4].transform.Find("Spaceship_Bg").FindChild("Select").gameObject.SetActive(false);
		}
		else{
			ships[4].transform.Find("Spaceship_Bg").FindChild("Select").gameObject.SetActive(true);
			ships[4].transform.Find("Spaceship_Bg").FindChild("buybuttons").gameObject.SetActive(false);
		}

		if(PlayerPrefs.GetInt("ship_5") == 0){
			ships[5].transform.Find("Spaceship_Bg").FindChild("buybuttons").gameObject.SetActive(true);
			ships[5].transform.Find("Spaceship_Bg").FindChild("Select").gameObject.SetActive(false);
		}
		else{
			ships[5].transform.Find("Spaceship_Bg").FindChild("Select").gameObject.SetActive(true);
			ships[5].transform.Find("Spaceship_Bg").FindChild("buybuttons").gameObject.SetActive(false);
		}

		if(PlayerPrefs.GetInt("ship_6") == 0){
			ships[6].transform.Find("Spaceship_Bg").FindChild("buybuttons").gameObject.SetActive(true);
			ships[6].transform.Find("Spaceship_Bg").FindChild("Select").gameObject.SetActive(false);
		}
		else{
			ships[6].transform.Find("Spaceship_Bg").FindChild("Select").gameObject.SetActive(true);
			ships[6].transform.Find("Spaceship_Bg").FindChild("buybuttons").gameObject.SetActive(false);
		}

	}

	void select_On(int index){
		// The parameter shadows the index field, so the caller chooses which card's Selected_text
		// is toggled.
		ships[index].transform.Find("Spaceship_Bg").FindChild("Selected_text").gameObject.SetActive(true);
	}

	void select_Off(int index){
		ships[index].transform.Find("Spaceship_Bg").FindChild("Selected_text").gameObject.SetActive(false);
	}

	void setValues(){
		// Called when the shop opens and after each successful coin spend.
		coins_text.text = PlayerPrefs.GetInt("total_coins").ToString();
		laser_text.text = PlayerPrefs.GetInt("total_laser").ToString();
		bomb_text.text = PlayerPrefs.GetInt("total_missile").ToString();
	}

	void shipPurchase_Coin(){
		// Example: with 2500 coins and a price of 2000 for card 3, this sets ship_3 to 1, adds
		// bombs[3] missiles and lasers[3] lasers, leaves 500 coins and swaps the card's buy
		// buttons for Select.
		if(PlayerPrefs.GetInt("total_coins") >= shipPrice_coins[index]){
			PlayerPrefs.SetInt("ship_" + index, 1);
			PlayerPrefs.SetInt("total_missile", PlayerPrefs.GetInt("total_missile") + bombs[index]);
			PlayerPrefs.SetInt("total_laser", PlayerPrefs.GetInt("total_laser") + lasers[index]);
			PlayerPrefs.SetInt("total_coins", PlayerPrefs.GetInt("total_coins") - shipPrice_coins[index]);						
			ships[index].transform.Find("Spaceship_Bg").FindChild("buybuttons").gameObject.SetActive(false);
			ships[index].transform.Find("Spaceship_Bg").FindChild("Select").gameObject.SetActive(true);
			setValues();
		}
		else
		{
			warning.SetActive(true);
			if(!IsInvoking("stop_warning")){
				Invoke("stop_warning",5);
			}
		}
		
	}

	void stop_warning(){
		warning.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
		// Handled once: the flag is cleared so the refresh does not repeat every frame.
		if(is_succeed){
			buyButton_onOff();
			is_succeed = false;
		}
		
		// Escape, which Unity also reports for the Android back button, closes an open shop and
		// shows the banner when no_ads is 0. While the menu is up it does nothing.
		if (Input.GetKeyDown(KeyCode.Escape)) {			
			
			if(shop.activeSelf){
				shop.SetActive(false);
				menu.SetActive(true);

				if(PlayerPrefs.GetInt("no_ads") == 0){
					adManager.ShowBanner();
				}
			}		
		}
	}
}
