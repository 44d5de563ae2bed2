// Start-up, the shop, the ads, the leaderboard, the social rewards and the menu's backdrop.
using System.Collections.Generic;
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Cases either load scene 0 and read its first moments, or use Menu() to reach the menu scene,
/// then drive ShipSelection, the ads, the leaderboard and the social logins.
/// </summary>
public class MenuTests : Play {
	ShipSelection Shop => Get<ShipSelection>();
	/// <summary>
	/// Reaches a named part of a shop ship through its "Spaceship_Bg" child, such as Select,
	/// buybuttons or Selected_text.
	/// </summary>
	static GameObject Part(int ship, string name) => Get<ShipSelection>().ships[ship].transform.Find("Spaceship_Bg").Find(name).gameObject;

	[Fact]
	public void StartUpSetsDefaultsQueriesTheStoreAndLoadsTheMenu() {
		// 0.1 s after scene 0 loads, no_ads and last_leader_score are saved as 0, billing support
		// is logged and the player is signed in.
		Engine.LoadScene(0);
		Wait(0.1f);
		Assert.Equal(0, Pref("no_ads"));
		Assert.Equal(0, Pref("last_leader_score"));
		Assert.Contains("billingSupportedEvent", Log);
		Assert.True(PlayGameServices.isSignedIn());
		// Raise calls the handlers attached to the inventory event. A held "white_ship" purchase
		// marks ship 6 as owned.
		Raise(typeof(GoogleIABManager), "queryInventorySucceededEvent",
			new List<GooglePurchase> { new GooglePurchase { productId = "white_ship" } }, new List<GoogleSkuInfo>());
		Assert.Equal(1, Pref("ship_6"));
		// At 5 s the menu, scene 1, is active, and it contains GameCenter and Socialmedia objects.
		Wait(5);
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
		Assert.NotNull(Get<GameCenter>());
		Assert.NotNull(Get<Socialmedia>());
	}

	[Fact]
	public void TheStoreAnswersUnpaidAndOnlyAPaidAnswerUnlocksTheShip() {
		Menu();
		Shop.shop_pressed();
		Shop.next_Pressed();
		// The buy press sets is_clicked while waiting for the store. One frame later the flag is
		// cleared with the ship still unowned, because no paid answer came.
		Shop.shipBuy_Pressed();
		Assert.True(ShipSelection.is_clicked);
		Engine.Frame();
		Assert.False(ShipSelection.is_clicked);
		Assert.Equal(0, Pref("ship_1"));

		// The paid answer for "yellow_ship" unlocks ship 1. It raises lasers from the shop's
		// default 1 to 3, turns ads off and swaps the buy buttons for Select.
		Raise(typeof(GoogleIABManager), "purchaseSucceededEvent", new GooglePurchase { productId = "yellow_ship" });
		Engine.Frame();
		Assert.Equal(1, Pref("ship_1"));
		Assert.Equal(3, Pref("total_laser"));
		Assert.Equal(1, Pref("no_ads"));
		Assert.True(Part(1, "Select").activeSelf);
		Assert.False(Part(1, "buybuttons").activeSelf);
	}

	[Fact]
	public void ShopStartSetsTheDefaultsAndShowsWhatIsOwned() {
		// Shop start saves 1 laser, owns ship 0 and creates the ship_6 key. Ship 0 shows Select
		// and ship 3 shows its buy buttons.
		Menu();
		Assert.Equal(1, Pref("total_laser"));
		Assert.Equal(1, Pref("ship_0"));
		Assert.True(PlayerPrefs.HasKey("ship_6"));
		Assert.True(Part(0, "Select").activeSelf);
		Assert.False(Part(0, "buybuttons").activeSelf);
		Assert.True(Part(3, "buybuttons").activeSelf);
		Assert.Contains("Analytics: screen Shop", Log);
	}

	[Fact]
	public void OpeningTheShopShowsTheFirstShipAndTheCounts() {
		Menu();
		// Sound is turned on after start-up, so only the click is logged. Because ads are on, the
		// bottom banner is hidden while the shop is open.
		PlayerPrefs.SetInt("sound", 1);
		Shop.shop_pressed();
		Assert.True(Shop.ships[0].activeSelf);
		Assert.False(Shop.ships[1].activeSelf);
		Assert.False(Shop.back.activeSelf);
		Assert.True(Shop.next.activeSelf);
		Assert.True(Part(0, "Selected_text").activeSelf);
		Assert.True(Shop.shop.activeSelf);
		Assert.False(Shop.menu.activeSelf);
		Assert.Equal("1", Shop.laser_text.text);
		Assert.Contains("(sound) click", Log);
		Assert.Contains("banner at the Bottom hidden", Log);
	}

	[Fact]
	public void ShopStaysSilentWithSoundOffAndKeepsTheBannerAway() {
		Menu();
		// With ads off and sound unset, the shop plays no sound and never shows or hides the
		// banner.
		PlayerPrefs.SetInt("no_ads", 1);
		Shop.shop_pressed();
		Shop.backscreen_pressed();
		Assert.DoesNotContain("(sound)", Log);
		Assert.DoesNotContain("hidden", Log);
		Assert.DoesNotContain("shown", Log);
	}

	[Fact]
	public void BrowsingStopsAtBothEnds() {
		Menu();
		Shop.shop_pressed();
		// Six presses reach the last ship, index 6. The seventh press changes nothing. Going back
		// works the same way down to index 0.
		for (int i = 0; i < 7; i++) Shop.next_Pressed();
		Assert.True(Shop.ships[6].activeSelf);
		Assert.False(Shop.next.activeSelf);
		Assert.True(Shop.back.activeSelf);
		for (int i = 0; i < 7; i++) Shop.back_Pressed();
		Assert.True(Shop.ships[0].activeSelf);
		Assert.False(Shop.ships[6].activeSelf);
		Assert.False(Shop.back.activeSelf);
		Assert.True(Shop.next.activeSelf);
	}

	[Fact]
	public void SelectingMovesTheSelectedMark() {
		Menu();
		Shop.shop_pressed();
		Shop.next_Pressed();
		Shop.select_pressed();
		// Selecting saves the shown ship's index and moves the Selected_text mark to it.
		Assert.Equal(1, Pref("selected_ship"));
		Assert.True(Part(1, "Selected_text").activeSelf);
		Assert.False(Part(0, "Selected_text").activeSelf);
	}

	[Fact]
	public void BuyingAShipWithCoinsOrBeingShortOfThem() {
		Menu();
		// Ship 1 costs 2500 - 500 = 2000 coins and adds 2 lasers, the same 1 → 3 as the store
		// purchase.
		PlayerPrefs.SetInt("total_coins", 2500);
		Shop.shop_pressed();
		Shop.next_Pressed();
		Shop.shipCoin_pressed();
		Assert.Equal(1, Pref("ship_1"));
		Assert.Equal(3, Pref("total_laser"));
		Assert.Equal("500", Shop.coins_text.text);
		Assert.True(Part(1, "Select").activeSelf);
		Assert.False(Part(1, "buybuttons").activeSelf);

		// With 500 coins, ship 2 is not bought, nothing is spent and the warning shows for about 5
		// s.
		Shop.next_Pressed();
		Shop.shipCoin_pressed();
		Assert.Equal(0, Pref("ship_2"));
		Assert.Equal(500, Pref("total_coins"));
		Assert.True(Shop.warning.activeSelf);
		Wait(5.1f);
		Assert.False(Shop.warning.activeSelf);
	}

	[Fact]
	public void BuyingLasersAndBombsWithCoins() {
		Menu();
		PlayerPrefs.SetInt("total_coins", 5500);
		Shop.shop_pressed();
		// The three presses take lasers from 1 to 16, bombs from 0 to 5 and coins from 5500 to
		// 2000.
		Shop.laserCoin_pressed();
		Shop.laserBuy_pressed();
		Shop.bombCoin_pressed();
		Assert.Equal(16, Pref("total_laser"));
		Assert.Equal(5, Pref("total_missile"));
		Assert.Equal("2000", Shop.coins_text.text);
		// The bomb store press adds 10 bombs at once and shows no warning.
		Shop.bombBuy_pressed();
		Assert.Equal(15, Pref("total_missile"));
		Assert.False(Shop.warning.activeSelf);
		// With 2000 coins left, another laser purchase is refused and the warning shows.
		Shop.laserCoin_pressed();
		Assert.Equal(16, Pref("total_laser"));
		Assert.True(Shop.warning.activeSelf);
	}

	[Fact]
	public void BackOrEscapeReturnsToTheMenu() {
		Menu();
		Shop.shop_pressed();
		// The back button returns to the menu and shows the banner again. Escape does the same
		// after one frame.
		Shop.backscreen_pressed();
		Assert.True(Shop.menu.activeSelf);
		Assert.False(Shop.shop.activeSelf);
		Assert.Contains("banner at the Bottom shown", Log);
		Shop.shop_pressed();
		Input.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.True(Shop.menu.activeSelf);
		Assert.False(Shop.shop.activeSelf);
	}

	[Fact]
	public void AdsLoadShowAndTellWhenTheInterstitialCloses() {
		Menu();
		SimpleGoogleAdmobScript ads = Get<SimpleGoogleAdmobScript>();
		Assert.Contains("HandleAdLoaded event received.", Log);
		int completed = 0;
		// Counts the adCompleted calls. One show fires the event once and unloads the ad. A second
		// show with nothing loaded fires nothing until LoadInterstitial runs.
		ads.adCompleted += (source, args) => completed++;
		Assert.True(ads.IsInterstitialLoaded());
		ads.ShowInterstitial();
		Assert.Equal(1, completed);
		Assert.False(ads.IsInterstitialLoaded());
		ads.ShowInterstitial();
		Assert.Equal(1, completed);
		ads.LoadInterstitial();
		Assert.True(ads.IsInterstitialLoaded());
	}

	[Fact]
	public void LeaderboardTakesANewBestScoreOnce() {
		Menu();
		PlayerPrefs.SetInt("Best_score", 120);
		// One frame with the flag set reports the best score 120, saves it as last_leader_score
		// and clears the flag.
		GameCenter.show_leaderboard = true;
		Engine.Frame();
		Assert.False(GameCenter.show_leaderboard);
		Assert.Equal(120, Pref("last_leader_score"));
		Assert.Contains("Analytics: screen scored shared on leaderboard", Log);
		Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: ", Log);
		// Split returns one more piece than there are occurrences, so an unchanged length after
		// the second request means no new report was logged for the same score.
		int submitted = log.ToString().Split("report Score Finished").Length;
		GameCenter.show_leaderboard = true;
		Engine.Frame();
		Assert.Equal(submitted, log.ToString().Split("report Score Finished").Length);
	}

	[Fact]
	public void SharingOnFacebookAndLoggingInToTwitterPayCoins() {
		Menu();
		// The Facebook login pays 100 coins and shares. The Twitter login adds 50 more, for 150.
		FacebookAndroid.login();
		Assert.Equal(100, Pref("total_coins"));
		Assert.Contains("Facebook share title: Dare to beat my scores", Log);
		TwitterAndroid.login();
		Assert.Equal(150, Pref("total_coins"));
		Assert.Contains("Analytics: screen Twitter shared", Log);
		Assert.Contains("Twitter status: Play Giant Alien Spaceship", Log);
	}

	[Fact]
	public void BackdropIsTheSavedOneAndScrolls() {
		// The saved BG value 1 selects Backdrop 1, which is drawn on the Background sorting layer.
		PlayerPrefs.SetInt("BG", 1);
		Menu();
		Assert.Null(Obj("Backdrop 0(Clone)"));
		GameObject backdrop = Obj("Backdrop 1(Clone)");
		MeshRenderer renderer = backdrop.GetComponent<MeshRenderer>();
		Assert.Equal("Background", renderer.sortingLayerName);
		float offset = renderer.material.mainTextureOffset.x;
		// The offset is 0.2 × Time.time wrapped into [0, 1). At Time.time 5.1 that is 1.02 % 1 =
		// 0.02.
		Assert.Equal(0.2f * Time.time % 1, offset, 3);
		Wait(3);
		Assert.Equal(0.2f * Time.time % 1, renderer.material.mainTextureOffset.x, 3);
		Assert.InRange(renderer.material.mainTextureOffset.x, 0, 1);
	}
}
