// The waves and their enemies, the jet formations, the pickups, the scenery and the debug tap.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each case loads the game scene with Game(), moves time with Wait or single Engine.Frame calls,
/// and reads the pooled enemies through Waves, the scene's EnemyManager. Static flags and the
/// random seed are reset by the Play constructor, so every case starts from the same state.
/// </summary>
public class EnemyTests : Play {
	GameGUI Gui => Get<GameGUI>();
	/// <summary>
	/// Matches the exact name, so clones are counted under their "(Clone)" names, such as
	/// "Coin(Clone)". Objects that have left sceneObjects no longer count.
	/// </summary>
	static int Count(string name) => Engine.sceneObjects.Count(go => go.name == name);
	/// <summary>
	/// Reads only the horizontal velocity, so 0 means the object has stopped moving sideways even
	/// if it still moves up or down.
	/// </summary>
	static float Speed(GameObject go) => go.GetComponent<Rigidbody2D>().velocity.x;

	[Fact]
	public void WavesStartThreeSecondsInAndTheTKeySendsABigChopper() {
		// Game() has already run one frame, so after 3.1 s the log holds "total 1" while the first
		// small plane is still inactive. That plane shows up within the next 2 s, placed past x =
		// 9, the camera's right bound.
		Game();
		Wait(3.1f);
		Assert.Contains("total 1", Log);
		Assert.False(Waves.small_enemies[0].activeSelf);
		Wait(2);
		Assert.True(Waves.small_enemies[0].activeSelf);
		Assert.True(Waves.small_enemies[0].transform.position.x > 9);
		// One Engine.Frame after the press lets the key be read before the big chopper is checked.
		// The chopper comes with its health slider shown.
		Input.PressKey(KeyCode.T);
		Engine.Frame();
		Assert.True(Waves.big_chopper[0].activeSelf);
		Assert.True(Waves.big_chopper[0].GetComponent<Enemy>().slider.gameObject.activeSelf);
		// sent again while it is still flying, it does not stop
		Input.PressKey(KeyCode.T);
		Engine.Frame();
		Assert.False(Waves.big_chopper[0].GetComponent<Enemy>().stop_enemy);
	}

	[Fact]
	public void EachStageSendsItsOwnMix() {
		Game();
		// Setting the static total selects the stage, and Generate then starts that stage's wave.
		// At stage 3 a small jeep arrives within 1.1 s and no small plane does.
		EnemyManager.total = 3;
		Waves.Generate();
		Wait(1.1f);
		Assert.True(Waves.small_jeep[0].activeSelf);
		Assert.False(Waves.small_enemies[0].activeSelf);
		// Stage 6 sends small planes and a small tank but no drone.
		EnemyManager.total = 6;
		Waves.Generate();
		Wait(1.1f);
		Assert.True(Waves.small_enemies[0].activeSelf);
		Assert.True(Waves.small_tank[0].activeSelf);
		Assert.False(Waves.drones[0].activeSelf);
		// At stage 12 the second pooled plane is in use after 3 s, so this wave draws more than
		// one plane from the pool.
		EnemyManager.total = 12;
		Waves.Generate();
		Wait(3);
		Assert.True(Waves.small_enemies[1].activeSelf);
		// At stage 11 exactly one of the three big enemies is active, and the case accepts any of
		// them. The death flag stays false while that enemy lives.
		EnemyManager.total = 11;
		Waves.Generate();
		Wait(1.1f);
		Assert.False(EnemyManager.is_dead);
		Assert.Single(new[] { Waves.big_enemies[0], Waves.big_tank[0], Waves.big_chopper[0] }, go => go.activeSelf);
	}

	[Fact]
	public void LaterStagesFireFaster() {
		Game();
		// Killing the first pooled plane returns it to the pool inactive, so Generatesmall can
		// reuse that same object at stage 15.
		Hit(Spawn(Waves.small_enemies[0], 0, 3), Ship.bullet);
		EnemyManager.total = 15;
		Waves.Generatesmall();
		Enemy plane = Waves.small_enemies[0].GetComponent<Enemy>();
		Assert.True(plane.gameObject.activeSelf);
		// Floats are compared exactly here, so the stage-15 values must be exactly 0.4 and 14.
		Assert.Equal(0.4f, plane.fire_power);
		Assert.Equal(14f, plane.fire_speed);
	}

	[Fact]
	public void PlaneStopsAtItsLineFiresShufflesAndDiesAtOneHit() {
		Game();
		// Spawned at x = 12, the plane flies left. Within 1.2 s it stops between x 7.5 and 8 and
		// has fired one enemy bullet.
		GameObject plane = Spawn(Waves.small_enemies[0], 12, 3);
		Wait(1.2f);
		Assert.Equal(0, Speed(plane));
		Assert.InRange(plane.transform.position.x, 7.5f, 8f);
		Assert.Equal(1, Count("Enemy Bullet(Clone)"));
		Wait(2.2f);
		Assert.Contains(Engine.sceneObjects, go => go.name == "Enemy Bullet(Clone)" && go.transform.position.x > 0);
		Assert.Equal(0, Speed(plane));
		// About 4.1 s after spawning, the plane leaves its line at speed -5. That is the shuffle
		// named in the case.
		Wait(0.7f);
		Assert.Equal(-5, Speed(plane));
		// One bullet kills a small plane. The kill gives 2 points and two coins, and raises the
		// shield fill from 0 to 0.1.
		Hit(plane, Ship.bullet);
		Assert.False(plane.activeSelf);
		Assert.Equal("2", Gui.score_text.text);
		Assert.Equal(2, Count("Coin(Clone)"));
		Assert.Equal(0.1f, Ship.image.fillAmount, 3);
	}

	[Fact]
	public void ChopperDiesAtTheSecondHitAndMovesTheStageOn() {
		Game();
		// A small chopper survives the first bullet and dies to the second. Its death raises the
		// stage total to 2 and logs it.
		GameObject chopper = Spawn(Waves.small_chopper[0], 3, 3);
		Hit(chopper, Ship.bullet);
		Assert.True(chopper.activeSelf);
		Hit(chopper, Ship.bullet);
		Assert.False(chopper.activeSelf);
		Assert.Equal(2, EnemyManager.total);
		Assert.Contains("total 2", Log);
	}

	[Fact]
	public void BigPlaneDiesWhenTwoLasersEmptyItsSlider() {
		Game();
		GameObject big = Spawn(Waves.big_enemies[0], 3, 0);
		Enemy enemy = big.GetComponent<Enemy>();
		// The flag is cleared by hand, so the later true reading can only come from this kill.
		EnemyManager.is_dead = false;
		Hit(big, Ship.laser);
		// Each laser takes half the slider: 1 → 0.5 → 0. On death the slider is set back to 1.
		Assert.Equal(0.5f, enemy.slider.value);
		Hit(big, Ship.laser);
		Assert.False(big.activeSelf);
		Assert.Equal(1f, enemy.slider.value);
		Assert.True(EnemyManager.is_dead);
		// A big plane is worth 5 points, and its death also moves the stage on to 2.
		Assert.Equal("5", Gui.score_text.text);
		Assert.Equal(2, EnemyManager.total);
	}

	[Fact]
	public void TouchingTheShipOrTheLeftEdgeRemovesAPlaneWithoutScore() {
		Game();
		// A plane placed on the ship is removed on contact and costs the ship 0.1 of its health
		// bar.
		GameObject plane = Spawn(Waves.small_enemies[0], Ship.transform.position.x, 0);
		Assert.False(plane.activeSelf);
		Assert.Equal(0.9f, Gui.healthbar.value, 3);
		// A plane at x = -10.8, past the left edge, is removed as well. Neither removal gives
		// score or coins.
		plane = Spawn(Waves.small_enemies[1], -10.8f, 0);
		Assert.False(plane.activeSelf);
		Assert.Equal("0", Gui.score_text.text);
		Assert.Equal(0, Count("Coin(Clone)"));
	}

	[Fact]
	public void DroneBobsFiresAndDiesToAHit() {
		Game();
		// The drone starts moving down at 2 units/s and fires at once. Within 1.6 s it turns to
		// move up at the same speed.
		GameObject drone = Spawn(Waves.drones[0], 4, 0);
		Assert.Equal(-2, drone.GetComponent<Rigidbody2D>().velocity.y);
		Assert.Equal(1, Count("Enemy Bullet(Clone)"));
		Wait(1.6f);
		Assert.Equal(2, drone.GetComponent<Rigidbody2D>().velocity.y);
		Hit(drone, Ship.bullet);
		Assert.False(drone.activeSelf);
		Assert.Equal("2", Gui.score_text.text);
		Assert.Equal(2, Count("Coin(Clone)"));
	}

	[Fact]
	public void SmallJeepHoldsBackTheNextWhileItStands() {
		Game();
		// A small jeep on the ground stands still, clears the static Jeep.is_allow and fires. The
		// Play constructor sets that flag back to true for each case.
		GameObject jeep = Spawn(Waves.small_jeep[0], 5, -3.6f);
		Assert.Equal(0, Speed(jeep));
		Assert.False(Jeep.is_allow);
		Assert.Equal(1, Count("Enemy Bullet(Clone)"));
		// While is_allow is false, neither the next small jeep nor the small tank is sent.
		Waves.Generatesmalljeep();
		Waves.Generatesmalltank();
		Assert.False(Waves.small_jeep[1].activeSelf);
		Assert.False(Waves.small_tank[0].activeSelf);
		// After 3.1 s the jeep drives left at speed 4 and allows the next one again.
		Wait(3.1f);
		Assert.Equal(-4, Speed(jeep));
		Assert.True(Jeep.is_allow);
	}

	[Fact]
	public void BigJeepStopsFiresAndItsDeathMovesTheStageOn() {
		Game();
		// The big jeep stops and fires on arrival. One bullet kills it, which gives 2 points and
		// moves the stage to 2.
		GameObject jeep = Spawn(Waves.big_jeep[0], 2.5f, -3.6f);
		Assert.Equal(0, Speed(jeep));
		Assert.Equal(1, Count("Enemy Bullet(Clone)"));
		Hit(jeep, Ship.bullet);
		Assert.False(jeep.activeSelf);
		Assert.Equal(2, EnemyManager.total);
		Assert.Equal("2", Gui.score_text.text);
	}

	[Fact]
	public void BigTankAtStageSixStopsFiresAndDiesToBullets() {
		Game();
		EnemyManager.total = 6;
		Waves.Generatebigtank();
		GameObject tank = Waves.big_tank[0];
		// Placing the ship above and to the left of the tank gives the aimed shots below a known
		// direction.
		Ship.transform.position = new Vector3(-8, 4.5f, 0);
		Assert.True(tank.GetComponent<Tank>().slider.gameObject.activeSelf);
		// Within 4 s of being generated, the tank stops between x 2.5 and 3.
		Wait(4);
		Assert.Equal(0, Speed(tank));
		Assert.InRange(tank.transform.position.x, 2.5f, 3f);
		Wait(1.1f);
		// By 5.1 s two shots are out. The first has speed 8 and heads left, toward the ship.
		GameObject[] shots = Engine.sceneObjects.Where(go => go.name == "Enemy Bullet(Clone)").ToArray();
		Assert.Equal(2, shots.Length);
		Vector3 aim = shots[0].GetComponent<Rigidbody2D>().velocity;
		Assert.Equal(8f, aim.magnitude, 3);
		Assert.True(aim.x < 0);
		// The tank survives nine bullets and dies at the tenth. Its slider is hidden, the stage
		// goes from 6 to 7 and the kill gives 5 points.
		Hit(tank, Ship.bullet, 9);
		Assert.True(tank.activeSelf);
		Hit(tank, Ship.bullet);
		Assert.False(tank.activeSelf);
		Assert.False(tank.GetComponent<Tank>().slider.gameObject.activeSelf);
		Assert.Equal(7, EnemyManager.total);
		Assert.Contains("total 7", Log);
		Assert.Equal("5", Gui.score_text.text);
	}

	[Fact]
	public void FormationsSendSixJetsFromEachPathsFirstWaypoint() {
		Game();
		FormationManager formations = Get<FormationManager>();
		// Cancelling the manager's invoked calls keeps waves from being sent during the long
		// waits, so only formation objects appear.
		Waves.CancelInvoke();
		Wait(30);
		Assert.Single(formations.waypoints1, go => go.activeSelf);
		while (Count("Jet(Clone)") == 0) Engine.Frame();
		// With precision 0 both values are rounded to whole numbers, so this passes for an arrival
		// time of about 34.5 to 35.5 s.
		Assert.Equal(35, Time.timeSinceLevelLoad, 0);
		// Each path's first jet starts at the height of its own first waypoint. The two heights
		// differ, so the checks cannot pass for the wrong path.
		Assert.Equal(WayPoints.points[0].position.y, Obj("Jet(Clone)").transform.position.y);
		Assert.Equal(WayPoints2.points[0].position.y, Obj("Jet 2(Clone)").transform.position.y);
		Assert.NotEqual(WayPoints.points[0].position.y, WayPoints2.points[0].position.y);
		// Within 1.2 s more, each path has sent six jets.
		Wait(1.2f);
		Assert.Equal(6, Count("Jet(Clone)"));
		Assert.Equal(6, Count("Jet 2(Clone)"));
	}

	[Fact]
	public void JetFliesItsLoopAndDiesToItsHealthOrALaser() {
		Game();
		FormationManager formations = Get<FormationManager>();
		// After 2 s, a jet placed at (10, 4) is near (-2, 3), compared to whole units.
		GameObject jet = Object.Instantiate(formations.Jets, new Vector3(10, 4, 0), Quaternion.identity);
		Wait(2);
		Assert.Equal(-2f, jet.transform.position.x, 0);
		Assert.Equal(3f, jet.transform.position.y, 0);
		// A single bullet destroys the jet outright, and the kill gives 2 points.
		Hit(jet, Ship.bullet);
		Assert.Null(Obj("Jet(Clone)"));
		Assert.Equal("2", Gui.score_text.text);
		// One frame runs for the new jet before the laser reaches it. After the two kills, two
		// coins are in the scene.
		jet = Object.Instantiate(formations.Jets, new Vector3(10, 4, 0), Quaternion.identity);
		Engine.Frame();
		Hit(jet, Ship.laser);
		Assert.Null(Obj("Jet(Clone)"));
		Assert.Equal(2, Count("Coin(Clone)"));
	}

	[Fact]
	public void BulletUpgradeAndHealthKitArriveOnTime() {
		Game();
		// With waves cancelled, a bullet upgrade arrives by 40 s, entering past x = 9.
		Waves.CancelInvoke();
		Wait(40);
		GameObject upgrade = Obj("Bullet Upgrade(Clone)");
		Assert.True(upgrade.transform.position.x > 9);
		// Moving the pickup onto the ship and running one frame collects it: the upgrade count
		// becomes 1 and the pickup is gone.
		upgrade.transform.position = Ship.transform.position;
		Engine.Frame();
		Assert.Equal(1, Ship.BulletUpgradenumber);
		Assert.Null(Obj("Bullet Upgrade(Clone)"));
		// When the count is already 5, another pickup leaves it at 5.
		Ship.BulletUpgradenumber = 5;
		Object.Instantiate(Get<CoinsManager>().BulletPickups, Ship.transform.position, Quaternion.identity);
		Engine.Frame();
		Assert.Equal(5, Ship.BulletUpgradenumber);
		// At 90 s there is no upgrade on screen and the health kit is still inactive.
		Wait(50);
		Assert.Null(Obj("Bullet Upgrade(Clone)"));
		Assert.False(Get<HealthKitHandler>().healthkit.activeSelf);
		// By 120 s the scene's own Health Kit, not a clone, enters past x = 9 moving left at 3.
		Wait(30);
		GameObject kit = Obj("Health Kit");
		Assert.True(kit.transform.position.x > 9);
		Assert.Equal(-3, Speed(kit));
	}

	[Fact]
	public void CameraFollowsItsTargetRotationSpinsAndTheFarLeftRemoves() {
		Game();
		// The camera takes the target's x but keeps y at 0 and z at -10. The vectors are compared
		// through ToString rather than field by field.
		Obj("Camera Target").transform.position = new Vector3(3, 2, 0);
		Wait(1);
		Assert.Equal(new Vector3(3, 0, -10).ToString(), Camera.main.transform.position.ToString());
		// A right vector with y = -1 means the planet has turned 90° clockwise about z after 1 s.
		Assert.Equal(-1f, Obj("Planet").transform.right.y, 2);
		// A coin at x = -14.4 is gone after one frame. It is checked by reference because other
		// coins share its name.
		GameObject coin = Object.Instantiate(Get<CoinsManager>().coins, new Vector3(-14.4f, 0, 0), Quaternion.identity);
		Engine.Frame();
		Assert.Null(Engine.sceneObjects.FirstOrDefault(go => go == coin));
	}

	[Fact]
	public void TapInTheTopStripPrints() {
		Game();
		// A press at screen (100, 400) logs the Tap Strip object it hit and not the other message.
		// The mouse is released before the press at y = 50, so that press counts as a new tap and
		// prints the message.
		Input.SetMouse(true, 100, 400);
		Engine.Frame();
		Assert.DoesNotContain("helllooooooooo", Log);
		Assert.Contains("Tap Strip (UnityEngine.GameObject)", Log);
		Input.SetMouse(false, 100, 400);
		Input.SetMouse(true, 100, 50);
		Engine.Frame();
		Assert.Contains("helllooooooooo", Log);
	}
}
