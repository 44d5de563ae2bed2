// The game scene: start, the ship's moves and weapons, shield, score, coins, damage and the pause
// and game-over popups.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each case loads the game scene, optionally with a chosen ship, and drives it through GameGUI's
/// button handlers, mouse and touch input, and shots made by Hit.
/// </summary>
public class GameTests : Play {
	GameGUI Gui => Get<GameGUI>();
	/// <summary>
	/// Borrows the enemy bullet prefab from the first pooled small plane, so the ship can be hit by
	/// real enemy shots.
	/// </summary>
	static GameObject EnemyBullet => Get<EnemyManager>().small_enemies[0].GetComponent<Enemy>().bullet;
	static int Count(string name) => Engine.sceneObjects.Count(go => go.name == name);

	[Fact]
	public void GameStartSetsUpTheSelectedShipAndItsWeapons() {
		// With 2 bombs saved, the bomb counter reads 2 and the bomb button shows. No laser count
		// is saved, so both the laser button and its counter's parent are hidden. With no sound
		// pref, the volume is 0 and the music is off.
		PlayerPrefs.SetInt("total_missile", 2);
		Game(3);
		Assert.Equal(1, Gui.healthbar.value);
		Assert.Equal("0", Gui.score_text.text);
		Assert.Equal("2", Gui.bombtext.text);
		Assert.False(Gui.laser_button.activeSelf);
		Assert.False(Gui.lasertext.transform.parent.gameObject.activeSelf);
		Assert.True(Gui.bomb_button.activeSelf);
		Assert.Equal(0, AudioListener.volume);
		Assert.Contains("(music) off", Log);
		Assert.Contains("Analytics: screen Game Play", Log);
		// Only the selected ship, number 3, is tagged Player. It starts at x = -6.7, and the
		// camera's bounds come out as max x 9 and min y -5.
		Assert.Equal(new[] { "Player Ship 3" }, GameObject.FindGameObjectsWithTag("Player").Select(go => go.name));
		Assert.Equal(-6.7f, Ship.transform.position.x, 3);
		Assert.Equal(9f, CameraPositions.max_VtoW.x, 3);
		Assert.Equal(-5f, CameraPositions.min_VtoW.y, 3);
	}

	[Fact]
	public void GameStartHidesAnEmptyWeaponButKeepsItsCounterAndPlaysMusicWithSound() {
		PlayerPrefs.SetInt("sound", 1);
		Game(3);
		// With no bombs saved, the bomb button hides but its counter stays visible, unlike the
		// laser above. Sound 1 turns the volume and the music on.
		Assert.False(Gui.bomb_button.activeSelf);
		Assert.True(Gui.bombtext.transform.parent.gameObject.activeSelf);
		Assert.Equal(1, AudioListener.volume);
		Assert.Contains("(music) on", Log);
	}

	[Fact]
	public void MoveButtonsMoveTheShipAndTheTapMovesItToThePointer() {
		Game();
		Gui.moveUp_Pressed();
		Wait(0.5f);
		Gui.moveNormal_Pressed();
		Wait(0.5f);
		// Precision 1 rounds to one decimal place, so small timing drift within a frame still
		// passes.
		Assert.Equal(2.5f, Ship.transform.position.y, 1);
		// Holding right for 0.2 s moves the ship from -6.7 to -5.7, about 5 units/s.
		Gui.moveRight_Pressed();
		Wait(0.2f);
		Gui.moveNormal_Pressed();
		Assert.Equal(-5.7f, Ship.transform.position.x, 1);
		// Held, a move button stops at the screen's edge, and so does the pointer.
		Gui.moveUp_Pressed();
		Wait(4);
		Gui.moveNormal_Pressed();
		Assert.Equal(5f, Ship.transform.position.y, 2);
		// A pointer at the screen's top-right corner, (1440, 800), drives the ship to x = 9, the
		// camera's max x.
		Input.SetMouse(true, 1440, 800);
		Gui.move();
		Wait(2);
		Assert.Equal(9f, Ship.transform.position.x, 2);
		// Screen (720, 400) is the world's origin; the ship keeps xOffSet ahead of the pointer.
		Input.SetMouse(true, 720, 400);
		Gui.move();
		Wait(2);
		// With the pointer at the origin the ship settles at x = 1.5, so xOffSet works out to 1.5
		// units.
		Assert.Equal(1.5f, Ship.transform.position.x, 2);
		Assert.Equal(0f, Ship.transform.position.y, 2);
	}

	[Fact]
	public void DragMovesTheShipWithinItsBoundaryWithATilt() {
		// Ship 1 follows a held pointer without Gui.move. It tilts within 0.1 s and stops at (0,
		// 4.5), inside the 9 and 5 screen limits seen above.
		Game(1);
		Input.SetMouse(true, 1440, 800);
		Wait(0.1f);
		Assert.True(Ship.transform.right.y < 0);
		Wait(3);
		Assert.Equal(0f, Ship.transform.position.x, 2);
		Assert.Equal(4.5f, Ship.transform.position.y, 2);
	}

	[Fact]
	public void OnTheGroundSwipesTurnTheGun() {
		Game(1);
		// The static is_ground is reset to false by the Play constructor, so this case sets it
		// itself.
		Player.is_ground = true;
		Input.SetTouch(TouchPhase.Began, 100, 100);
		Engine.Frame();
		Input.SetTouch(TouchPhase.Moved, 100, 150);
		Engine.Frame();
		Assert.True(Ship.gun.right.y > 0);
		// At 120 the touch is still above its start at 100, yet the gun turns down. The turn
		// follows the change since the last frame (150 → 120), not the offset from the start.
		// Lifting the finger levels the gun.
		Input.SetTouch(TouchPhase.Moved, 100, 120);
		Engine.Frame();
		Assert.True(Ship.gun.right.y < 0);
		Input.SetTouch(TouchPhase.Ended, 100, 120);
		Engine.Frame();
		Assert.Equal(0f, Ship.gun.right.y, 3);
	}

	[Fact]
	public void GunButtonsTurnTheGun() {
		Game();
		Gui.gunUp_pressed();
		// Atan2 of the gun's right vector gives its angle: the buttons set +20°, -20° and level.
		Assert.Equal(20f, Mathf.Atan2(Ship.gun.right.y, Ship.gun.right.x) * Mathf.Rad2Deg, 2);
		Gui.gunDown_pressed();
		Assert.Equal(-20f, Mathf.Atan2(Ship.gun.right.y, Ship.gun.right.x) * Mathf.Rad2Deg, 2);
		Gui.gunNormal_pressed();
		Assert.Equal(0f, Ship.gun.right.y, 3);
	}

	[Fact]
	public void FireLaunchesOneBulletMorePerUpgradeAndABulletVanishesOnContact() {
		Game();
		Gui.fire_pressed();
		Assert.Equal(1, Count("Bullet(Clone)"));
		Wait(0.2f);
		// With upgrade 2, one press adds three bullets, one more than the upgrade count. With the
		// first bullet still alive, 1 + 3 = 4.
		Ship.BulletUpgradenumber = 2;
		Gui.fire_pressed();
		Assert.Equal(4, Count("Bullet(Clone)"));
		Wait(0.2f);
		Assert.Equal(4, Count("Bullet(Clone)"));
		// The highest bullet is found by sorting on y. A plane placed 0.5 ahead of it and 0.45
		// above it is close enough to be hit, so one frame leaves 3 bullets.
		GameObject top = Engine.sceneObjects.Where(go => go.name == "Bullet(Clone)").OrderBy(go => go.transform.position.y).Last();
		Assert.True(top.transform.position.x > -5);
		Spawn(Waves.small_enemies[0], top.transform.position.x + 0.5f, top.transform.position.y + 0.45f);
		Engine.Frame();
		Assert.Equal(3, Count("Bullet(Clone)"));
		// The others are gone once they cross the screen's right edge.
		Wait(1.3f);
		Assert.Equal(0, Count("Bullet(Clone)"));
	}

	[Fact]
	public void BombFliesToTheCentreAndBlasts() {
		// Firing the only bomb saves 0 bombs, sets the text to "0" and hides the button.
		PlayerPrefs.SetInt("total_missile", 1);
		PlayerPrefs.SetInt("sound", 1);
		Game(3);
		Gui.bomb_pressed();
		Assert.Equal(0, Pref("total_missile"));
		Assert.Equal("0", Gui.bombtext.text);
		Assert.False(Gui.bomb_button.activeSelf);
		GameObject bomb = Obj("Bomb(Clone)");
		// Within 1.2 s the bomb stops between x 0 and 0.2 with its "bomb" child visible.
		Wait(1.2f);
		float stopped = bomb.transform.position.x;
		Assert.InRange(stopped, 0f, 0.2f);
		Assert.True(bomb.transform.Find("bomb").gameObject.activeSelf);
		// 0.3 s later the bomb has not moved, its "blast" child has replaced the "bomb" child, and
		// the blast sound is logged because sound is 1. After another second the bomb is
		// destroyed.
		Wait(0.3f);
		Assert.Equal(stopped, bomb.transform.position.x);
		Assert.True(bomb.transform.Find("blast").gameObject.activeSelf);
		Assert.False(bomb.transform.Find("bomb").gameObject.activeSelf);
		Assert.Contains("(sound) blast", Log);
		Wait(1);
		Assert.Null(Obj("Bomb(Clone)"));
	}

	[Fact]
	public void LaserFiresAndSpendsOne() {
		// Firing the only laser saves 0 lasers and hides the laser button.
		PlayerPrefs.SetInt("total_laser", 1);
		Game();
		Gui.laser_pressed();
		Assert.Equal(0, Pref("total_laser"));
		Assert.False(Gui.laser_button.activeSelf);
		GameObject laser = Obj("Laser(Clone)");
		float x = laser.transform.position.x;
		Wait(1);
		// The laser moves about 2 units in 1 s and is gone by 7.5 s.
		Assert.Equal(x + 2, laser.transform.position.x, 1);
		Wait(6.5f);
		Assert.Null(Obj("Laser(Clone)"));
	}

	[Fact]
	public void KillsChargeTheShieldWhichDrainsPerHitAndDrops() {
		Game();
		// One kill raises the shield fill from 0.8 to 0.9. Below a full charge the shield button
		// stays disabled.
		Ship.image.fillAmount = 0.8f;
		GameObject bullet = Ship.bullet;
		Hit(Spawn(Waves.small_enemies[0], 0, 3), bullet);
		Assert.Equal(0.9f, Ship.image.fillAmount, 3);
		Assert.False(Ship.image.GetComponent<UnityEngine.UI.Button>().enabled);
		// The second kill fills the charge to 1. The animator state becomes 1 and the button is
		// enabled.
		Hit(Spawn(Waves.small_enemies[1], 0, -3), bullet);
		Assert.Equal(1, Ship.sheild_Anim.GetComponent<Animator>().GetInteger("state"));
		Assert.True(Ship.image.GetComponent<UnityEngine.UI.Button>().enabled);
		// A third kill leaves the fill capped at 1.
		Hit(Spawn(Waves.small_enemies[2], 0, 3), bullet);
		Assert.Equal(1f, Ship.image.fillAmount);

		// Raising the shield shows it, sets the animator state to 0 and disables the button again.
		Gui.activeSheild_Pressed();
		Assert.True(Ship.sheild.activeSelf);
		Assert.Equal(0, Ship.sheild_Anim.GetComponent<Animator>().GetInteger("state"));
		Assert.False(Ship.image.GetComponent<UnityEngine.UI.Button>().enabled);
		Hit(Spawn(Waves.small_enemies[3], 0, -3), bullet);
		Assert.Equal(1f, Ship.image.fillAmount);
		// An enemy bullet on the shield drains 0.1 from the fill and leaves the health bar at 1.
		Hit(Ship.gameObject, EnemyBullet);
		Assert.Equal(0.9f, Ship.image.fillAmount, 3);
		Assert.Equal(1f, Gui.healthbar.value);
		// A plane flown into the shield drains another 0.1 and is removed.
		Spawn(Waves.small_enemies[4], Ship.transform.position.x, 0);
		Assert.Equal(0.8f, Ship.image.fillAmount, 3);
		Assert.False(Waves.small_enemies[4].activeSelf);
		// Eight more hits take the fill from 0.8 to 0 (8 × 0.1), and the shield drops.
		Hit(Ship.gameObject, EnemyBullet, 8);
		Assert.False(Ship.sheild.activeSelf);
	}

	[Fact]
	public void ShieldWaitsForAFullCharge() {
		Game();
		// At half charge the shield cannot be raised.
		Ship.image.fillAmount = 0.5f;
		Gui.activeSheild_Pressed();
		Assert.False(Ship.sheild.activeSelf);
	}

	[Fact]
	public void KillsScoreAndDropCoinsThatTheShipCollects() {
		Game();
		// The plane is placed at (-3, 3) and killed. The kill gives 2 points and two coins.
		GameObject plane = Spawn(Waves.small_enemies[0], -3, 3);
		Hit(plane, Ship.bullet);
		Assert.Equal("2", Gui.score_text.text);
		Assert.Equal(2, Count("Coin(Clone)"));
		GameObject coin = Engine.sceneObjects.First(go => go.name == "Coin(Clone)");
		// Within 1 s the coin drifts left of x = 0.
		Wait(1);
		Assert.True(coin.transform.position.x < 0);
		// Placed 1.5 above the ship, the coin is collected within 0.5 s. The coin count shows 1
		// and that coin object is gone.
		coin.transform.position = Ship.transform.position + new Vector3(0, 1.5f, 0);
		Wait(0.5f);
		Assert.Equal("1", Gui.coin_text.text);
		Assert.Null(Engine.sceneObjects.FirstOrDefault(go => go == coin));
		// The other, uncollected coin is gone after 13 s more.
		Wait(13);
		Assert.Equal(0, Count("Coin(Clone)"));
	}

	[Fact]
	public void TenHitsEndTheGameAndTheButtonsShowThreeSecondsLater() {
		PlayerPrefs.SetInt("total_coins", 40);
		Game();
		// These statics are the run's totals that the game-over popup reads and saves.
		GameGUI.total_coins = 7;
		GameGUI.total_score = 12;
		// Each enemy bullet costs 0.1 health, so nine hits leave 0.1 and no popup yet.
		Hit(Ship.gameObject, EnemyBullet, 9);
		Assert.Equal(0.1f, Gui.healthbar.value, 3);
		Assert.False(Gui.gameover_popup.activeSelf);
		// The tenth hit ends the game. Time stops, the popup shows the score 12, saved coins
		// become 40 + 7 = 47 and the best score is saved as 12.
		Hit(Ship.gameObject, EnemyBullet);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Gui.gameover_popup.activeSelf);
		Assert.Equal("12", Gui.gScoretext.text);
		Assert.Equal(47, Pref("total_coins"));
		Assert.Equal(12, Pref("Best_score"));
		Assert.Contains("Analytics: timing GamePlay", Log);
		// A hit after game over does not add the run's coins a second time.
		Hit(Ship.gameObject, EnemyBullet);
		Assert.Equal(47, Pref("total_coins"));
		// Although timeScale is 0, the buttons still appear between 2.9 and 3.1 s after the end.
		Wait(2.9f);
		Assert.False(Gui.gameover_buttons.activeSelf);
		Wait(0.2f);
		Assert.True(Gui.gameover_buttons.activeSelf);
	}

	[Fact]
	public void HealthKitFillsTheBar() {
		Game();
		// Three hits leave 0.7 health. Touching the kit restores 1 and deactivates the kit rather
		// than destroying it.
		Hit(Ship.gameObject, EnemyBullet, 3);
		GameObject kit = Get<HealthKitHandler>().healthkit;
		kit.SetActive(true);
		kit.transform.position = Ship.transform.position;
		Engine.Frame();
		Assert.Equal(1f, Gui.healthbar.value);
		Assert.False(kit.activeSelf);
	}

	[Fact]
	public void PauseResumeRestartAndHome() {
		Game();
		GameGUI.total_score = 30;
		// Pausing stops time and shows the current score. Resuming sets timeScale back to 1 and
		// hides the popup.
		Gui.pause_pressed();
		Assert.Equal(0, Time.timeScale);
		Assert.True(Gui.pause_popup.activeSelf);
		Assert.Equal("30", Gui.pScoretext.text);
		Gui.resume_pressed();
		Assert.Equal(1, Time.timeScale);
		Assert.False(Gui.pause_popup.activeSelf);
		// The reference is kept so the case can show that restart reloads scene 2 with a new
		// GameGUI instance.
		GameGUI first = Gui;
		Gui.restart_pressed();
		Engine.Frame();
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
		Assert.NotSame(first, Gui);
		Engine.Frame();
		GameGUI.total_score = 30;
		Gui.pause_pressed();
		// Home from the paused state sets timeScale back to 1, loads the menu, scene 1, and saves
		// the score 30 as the best score.
		Gui.home_pressed();
		Engine.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
		Assert.Equal(30, Pref("Best_score"));
	}
}
