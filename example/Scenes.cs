// The game's three scenes, built in code from blank placeholders with the names, tags and
// parent-child layout that the scripts look for. The camera sees x from -9 to 9 and y from -5 to 5.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One entry per ship, seven as in the shop and among the Players. ShipSelection and GameGUI are
/// handed these same two arrays, so the shop and the in-game counts read one source.
/// </summary>
public static class Scenes {
	public static readonly int[] lasers = { 1, 2, 3, 0, 0, 0, 4 };
	public static readonly int[] bombs = { 0, 0, 0, 1, 2, 3, 5 };

	/// <summary>
	/// The indices are build indices: Program loads scene 0 first, and its "scene" command takes 1
	/// or 2.
	/// </summary>
	public static void register() {
		Engine.AddScene(0, startUp);
		Engine.AddScene(1, menu);
		Engine.AddScene(2, game);
	}

	/// <summary>
	/// The tag is set first, then the parent, then the position. Because the position comes after
	/// parenting, x and y are offsets from the parent, or world coordinates when parent is null.
	/// Active is applied last, after the object is placed.
	/// </summary>
	static GameObject make(string name, Transform parent = null, float x = 0, float y = 0, bool active = true, string tag = "Untagged") {
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		go.SetActive(active);
		return go;
	}

	static Text text(string name, Transform parent) => make(name, parent).AddComponent<Text>();

	/// <summary>
	/// Boxes are triggers unless trigger is false. The enemies, the jets and the shield's own box
	/// are the solid ones.
	/// </summary>
	static Collider2D box(GameObject go, float width, float height, bool trigger = true) {
		Collider2D c = go.AddComponent<Collider2D>();
		c.size = new Vector2(width, height);
		c.isTrigger = trigger;
		return c;
	}

	// A moving thing: a body and a box.
	static GameObject body(GameObject go, float width, float height, bool trigger = true) {
		go.AddComponent<Rigidbody2D>();
		box(go, width, height, trigger);
		return go;
	}

	/// <summary>
	/// The tag goes on the returned object, so copies that scripts make from it with Instantiate
	/// carry the tag that collision checks test, such as "bullet" and "ebullet".
	/// </summary>
	static GameObject prefab(string name, string tag = "Untagged") {
		GameObject go = Engine.Prefab(name);
		go.tag = tag;
		return go;
	}

	static GoogleAnalyticsV3 analytics() => make("GAv3").AddComponent<GoogleAnalyticsV3>();

	/// <summary>
	/// The start-up scene holds only the app-wide services and analytics, with no camera or UI.
	/// </summary>
	static void startUp() {
		GameObject app = make("App Manager");
		app.AddComponent<Storepurchases>();
		app.AddComponent<GameCenter>();
		app.AddComponent<Socialmedia>();
		analytics();
	}

	static void menu() {
		GoogleAnalyticsV3 ga = analytics();
		SimpleGoogleAdmobScript ads = make("Ad Manager").AddComponent<SimpleGoogleAdmobScript>();
		GameObject menu = make("Menu");
		GameObject shop = make("Shop", active: false);
		// Seven shop entries, each hidden, each with a Spaceship_Bg holding buybuttons, Select and
		// a hidden Selected_text. The index is the ship number used by the price, purchase id,
		// lasers and bombs arrays.
		var ships = new GameObject[7];
		for (int i = 0; i < ships.Length; i++) {
			ships[i] = make("Ship " + i, shop.transform, active: false);
			Transform bg = make("Spaceship_Bg", ships[i].transform).transform;
			make("buybuttons", bg);
			make("Select", bg);
			make("Selected_text", bg, active: false);
		}
		GameObject manager = make("Ship Selection");
		manager.AddComponent<AudioSource>();
		ShipSelection selection = manager.AddComponent<ShipSelection>();
		selection.menu = menu;
		selection.shop = shop;
		selection.ships = ships;
		// Price and purchase id line up with ships by index: ship 0 costs 0 coins and has an empty
		// id.
		selection.shipPrice_coins = new[] { 0, 2000, 4000, 6000, 8000, 10000, 15000 };
		selection.shipPurchase_ids = new[] { "", "yellow_ship", "cyan_ship", "silver_ship", "orange_ship", "green_ship", "white_ship" };
		selection.lasers = lasers;
		selection.bombs = bombs;
		selection.next = make("next", shop.transform);
		selection.back = make("back", shop.transform);
		selection.warning = make("warning", shop.transform, active: false);
		selection.coins_text = text("coins_text", shop.transform);
		selection.laser_text = text("laser_text", shop.transform);
		selection.bomb_text = text("bomb_text", shop.transform);
		selection.googleAnalytics = ga;
		selection.click_sound = new AudioClip { name = "click" };
		selection.adManager = ads;

		var backdrops = new GameObject[2];
		for (int i = 0; i < backdrops.Length; i++) {
			backdrops[i] = prefab("Backdrop " + i);
			backdrops[i].AddComponent<MeshRenderer>();
			Background scroll = backdrops[i].AddComponent<Background>();
			// Backdrop 0 scrolls at 0.1 and backdrop 1 at 0.2.
			scroll.speed = 0.1f * (i + 1);
			scroll.layer = "Background";
		}
		make("BG Manager").AddComponent<BgManger>().BGList = backdrops;
	}

	static void game() {
		GameObject camera = make("Main Camera", tag: "MainCamera");
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraPositions>();
		camera.AddComponent<CameraFollow>().target = make("Camera Target").transform;
		GoogleAnalyticsV3 ga = analytics();
		SimpleGoogleAdmobScript ads = make("Ad Manager").AddComponent<SimpleGoogleAdmobScript>();
		GameGUI gui = hud(ga, ads);

		GameObject explosion = prefab("Explosion");
		// Tagged "ebullet", the tag Player.OnTriggerEnter2D checks before taking health. Tank
		// fires copies of it, and Enemy, Jeep and Drone are given it too.
		GameObject enemyBullet = body(prefab("Enemy Bullet", "ebullet"), 0.3f, 0.2f);
		enemyBullet.AddComponent<Bullet>().is_enemybullet = true;
		// Tagged "bullet", the tag Tank checks before taking its per-bullet health.
		// Player.bulletFire copies it once for each bullet in a volley.
		GameObject bullet = body(prefab("Bullet", "bullet"), 0.3f, 0.2f);
		bullet.AddComponent<Bullet>().bulletPower = 1;
		// The laser has a trigger box but no Rigidbody2D. Player.laserfire places a copy at the
		// fire point without giving it a velocity.
		GameObject laser = box(prefab("Laser", "laser"), 1f, 0.4f).gameObject;
		laser.AddComponent<Laser>();
		// The bomb needs a Rigidbody2D because Player.bombFire sets the copy's velocity. Its blast
		// child starts hidden.
		GameObject bomb = prefab("Bomb");
		bomb.AddComponent<Rigidbody2D>();
		bomb.AddComponent<AudioSource>();
		BigBomb bigBomb = bomb.AddComponent<BigBomb>();
		bigBomb.bomb = make("bomb", bomb.transform);
		bigBomb.blast = make("blast", bomb.transform, active: false);
		bigBomb.blast_sound = new AudioClip { name = "blast" };

		// The shield charge starts empty with its Button disabled. Each kill that calls
		// sheildhealth, as Tank does, adds 0.1 and enables the button once the fill reaches 1.
		// Player.activatesheild acts only at 1 or more.
		Image charge = make("Shield Charge").AddComponent<Image>();
		charge.fillAmount = 0;
		charge.gameObject.AddComponent<Button>().enabled = false;
		GameObject chargeAnim = make("Shield Animation");
		chargeAnim.AddComponent<Animator>();

		GameObject players = make("Players");
		PlayerSelection selection = players.AddComponent<PlayerSelection>();
		selection.players = new GameObject[7];
		for (int i = 0; i < selection.players.Length; i++) {
			// All seven ships start at (-6, 0) with the "Player" tag and a 1 by 0.6 trigger box.
			// They share one GUI, one charge image, one shield animation and the same projectile
			// templates.
			GameObject ship = body(make("Player Ship " + i, players.transform, -6, 0, tag: "Player"), 1f, 0.6f);
			// The renderer bounds get the same 1 by 0.6 size as the box.
			ship.AddComponent<Renderer>().bounds.size = new Vector3(1f, 0.6f, 0);
			Player player = ship.AddComponent<Player>();
			player.gui = gui;
			player.image = charge;
			player.sheild_Anim = chargeAnim;
			player.bullet = bullet;
			player.bomb = bomb;
			player.laser = laser;
			player.gun = make("Gun", ship.transform, 0.5f, 0).transform;
			player.fire_position = make("Fire Point", player.gun, 0.8f, 0).transform;
			// The shield starts hidden. Player takes damage only while it is inactive, and
			// activatesheild shows it.
			player.sheild = make("Shield", ship.transform, active: false, tag: "shield");
			player.sheild.AddComponent<Sheild>();
			// Its solid box meets enemies and enemy bullets; its trigger edge removes the enemies it touches.
			box(player.sheild, 2f, 2f, false);
			box(make("Shield Edge", player.sheild.transform, tag: "shield"), 2f, 2f);
			ship.AddComponent<PlayerMovement>();
			ship.AddComponent<MagnetPower>();
			selection.players[i] = ship;
		}
		// Ship 1 is dragged by PlayerMovement1 instead.
		GameObject dragged = selection.players[1];
		dragged.GetComponent<PlayerMovement>().enabled = false;
		PlayerMovement1 drag = dragged.AddComponent<PlayerMovement1>();
		// xMin -8 and xMax 0 keep the dragged ship in the left half of the view.
		drag.boundary = new Boundary12 { xMin = -8, xMax = 0, zMin = -4, zMax = 3 };
		drag.tiltSpeed = 5;
		drag.maxTilt = 20;

		enemies(explosion, enemyBullet);

		CoinsManager coins = make("CoinsManager").AddComponent<CoinsManager>();
		// Tagged "coins", which Player counts with gui.setCoin(1) and destroys on contact.
		coins.coins = body(prefab("Coin", "coins"), 0.4f, 0.4f);
		coins.coins.AddComponent<Coins>();
		coins.BulletPickups = body(prefab("Bullet Upgrade"), 0.5f, 0.5f);
		coins.BulletPickups.AddComponent<UpgradeBullet>().speed = 3;

		// The kit starts hidden with the "health" tag. Player refills the health bar to 1 when it
		// touches the kit and then hides it again.
		make("Health Kit Handler").AddComponent<HealthKitHandler>().healthkit =
			body(make("Health Kit", active: false, tag: "health"), 0.5f, 0.5f);

		formations(explosion);

		// Tagged "destroy": a Tank that reaches this edge is removed and the waves move on, with
		// no explosion.
		GameObject leftEdge = make("Left Edge", tag: "destroy");
		box(leftEdge, 1f, 20f);
		GameObject farLeft = make("Far Left");
		box(farLeft, 1f, 20f);
		farLeft.AddComponent<DestoryByleft>();
		Positioning positioning = make("Positioning").AddComponent<Positioning>();
		positioning.players = selection.players;
		// Each size array pairs by index with its object array: seven sizes for the seven ships
		// and two for the two edges. The horizontal sets are empty arrays, not null.
		positioning.playersize = new[] { 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f };
		positioning.colliders = new[] { leftEdge, farLeft };
		positioning.collidersize = new[] { -0.1f, -0.3f };
		positioning.players_horizontal = new GameObject[0];
		positioning.playersize_horizontal = new float[0];
		positioning.colliders_horizontal = new GameObject[0];
		positioning.collidersize_horizontal = new float[0];

		// The planet sits at (6, 3), in the upper right of the view, and Rotation spins it at
		// speed 1.
		make("Planet", null, 6, 3).AddComponent<Rotation>().speed = 1;
		make("Tap Strip").AddComponent<Test>();
	}

	static GameGUI hud(GoogleAnalyticsV3 ga, SimpleGoogleAdmobScript ads) {
		GameObject canvas = make("GameGUI");
		canvas.AddComponent<AudioSource>().clip = new AudioClip { name = "music" };
		GameGUI gui = canvas.AddComponent<GameGUI>();
		gui.googleAnalytics = ga;
		gui.adManager = ads;
		gui.lasers = lasers;
		gui.bombs = bombs;
		// This Slider is the health bar. Player lowers it by 0.1 per hit and ends the game at 0 or
		// below, and a health kit sets it back to 1.
		gui.healthbar = make("Health Bar", canvas.transform).AddComponent<Slider>();
		gui.score_text = text("score_text", canvas.transform);
		gui.coin_text = text("coin_text", canvas.transform);
		gui.laser_button = make("Laser Button", canvas.transform);
		gui.lasertext = text("lasertext", make("Laser Counter", canvas.transform).transform);
		gui.bomb_button = make("Bomb Button", canvas.transform);
		gui.bombtext = text("bombtext", make("Bomb Counter", canvas.transform).transform);
		// The game over and pause popups start hidden with their texts inside. The Restart and
		// Home object is hidden again within the game over popup.
		gui.gameover_popup = make("Game Over", canvas.transform, active: false);
		gui.gEnemytext = text("gEnemytext", gui.gameover_popup.transform);
		gui.gCointext = text("gCointext", gui.gameover_popup.transform);
		gui.gScoretext = text("gScoretext", gui.gameover_popup.transform);
		gui.gameover_buttons = make("Restart and Home", gui.gameover_popup.transform, active: false);
		gui.pause_popup = make("Pause", canvas.transform, active: false);
		gui.pCointext = text("pCointext", gui.pause_popup.transform);
		gui.pScoretext = text("pScoretext", gui.pause_popup.transform);
		return gui;
	}

	// The enemy manager's nine pools, its children, hidden until it sends them in.
	static void enemies(GameObject explosion, GameObject enemyBullet) {
		GameObject manager = make("Enemy Manager");
		EnemyManager waves = manager.AddComponent<EnemyManager>();
		// Every enemy is a hidden child of Enemy Manager with the "enemy" tag and a solid box 0.8
		// high. The parenting matters because Tank.regenerate finds EnemyManager through
		// transform.root.
		GameObject enemy(string name, float width) => body(make(name, manager.transform, active: false, tag: "enemy"), width, 0.8f, false);
		Slider slider(GameObject go) {
			// The slider sits 0.7 above its enemy and starts hidden, since the fourth argument is
			// active. It starts full at 1, the value Tank.reset restores.
			Slider s = make("Slider", go.transform, 0, 0.7f, false).AddComponent<Slider>();
			s.value = 1;
			return s;
		}
		GameObject[] planes(string name, int count, bool big, bool chopper) {
			var pool = new GameObject[count];
			for (int i = 0; i < count; i++) {
				// Big ones are 2 wide, fire from 1.5 to the left and drop 5 coins. Small ones are
				// 1.2 wide, fire from 1 to the left and drop 2. Only big planes and choppers get a
				// slider.
				pool[i] = enemy(name + " " + i, big ? 2f : 1.2f);
				Enemy e = pool[i].AddComponent<Enemy>();
				e.explosion = explosion;
				e.bullet = enemyBullet;
				e.fire_position = make("Fire Point", pool[i].transform, big ? -1.5f : -1f, 0).transform;
				e.is_big = big;
				e.is_chopper = chopper;
				e.noOfCoins = big ? 5 : 2;
				if (big || chopper) e.slider = slider(pool[i]);
			}
			return pool;
		}
		GameObject[] jeeps(string name, int count, bool big) {
			var pool = new GameObject[count];
			for (int i = 0; i < count; i++) {
				pool[i] = enemy(name + " " + i, 1.2f);
				// Jeeps and small tanks share this builder. Each gets an Animator and a Point 1 to
				// the left of a launcher raised 0.3.
				pool[i].AddComponent<Animator>();
				Jeep jeep = pool[i].AddComponent<Jeep>();
				jeep.launcher = make("Launcher", pool[i].transform, 0, 0.3f).transform;
				jeep.point = make("Point", jeep.launcher, -1f, 0).transform;
				jeep.bullet = enemyBullet;
				jeep.explosion = explosion;
				jeep.is_big = big;
				jeep.noOfCoins = big ? 5 : 2;
				if (big) jeep.slider = slider(pool[i]);
			}
			return pool;
		}
		// EnemyManager sends each pool's next one in turn: enough of each that, at the rates of
		// stages 1 to 11, none is sent again while it is still on its course.
		waves.small_enemies = planes("Plane", 12, false, false);
		waves.big_enemies = planes("Big Plane", 1, true, false);
		waves.small_chopper = planes("Chopper", 12, false, true);
		waves.big_chopper = planes("Big Chopper", 1, true, true);
		waves.small_jeep = jeeps("Jeep", 5, false);
		waves.big_jeep = jeeps("Big Jeep", 1, true);
		waves.small_tank = jeeps("Tank", 5, false);
		// The big tank is built by hand because it uses Tank rather than Jeep: 2 wide, launcher
		// raised 0.4, Point 1.5 to its left, five coins.
		waves.big_tank = new GameObject[1];
		GameObject big = enemy("Big Tank", 2f);
		Tank tank = big.AddComponent<Tank>();
		tank.launcher = make("Launcher", big.transform, 0, 0.4f).transform;
		tank.point = make("Point", tank.launcher, -1.5f, 0).transform;
		tank.bullet = enemyBullet;
		tank.explosion = explosion;
		tank.slider = slider(big);
		tank.noOfCoins = 5;
		waves.big_tank[0] = big;
		// Fourteen drones, each 1 wide, with a fire point 1 to the left and two coins.
		waves.drones = new GameObject[14];
		for (int i = 0; i < waves.drones.Length; i++) {
			waves.drones[i] = enemy("Drone " + i, 1f);
			Drone drone = waves.drones[i].AddComponent<Drone>();
			drone.explosion = explosion;
			drone.bullet = enemyBullet;
			drone.fire_position = make("Fire Point", waves.drones[i].transform, -1f, 0).transform;
			drone.noOfCoins = 2;
		}
	}

	// Two formations for each set of jets, each a path of waypoints.
	static void formations(GameObject explosion) {
		FormationManager manager = make("Formation Manager").AddComponent<FormationManager>();
		manager.timetoforamtion = 30;
		GameObject jet(string name) {
			// Each jet is a prefab tagged "enemy" with a solid 0.8 by 0.5 box, one health and one
			// coin.
			GameObject go = body(prefab(name, "enemy"), 0.8f, 0.5f, false);
			EnemyHealthController health = go.AddComponent<EnemyHealthController>();
			health.Health = 1;
			health.noOfCoins = 1;
			health.explosion = explosion;
			go.AddComponent<AI>();
			return go;
		}
		manager.Jets = jet("Jet");
		manager.Jets2 = jet("Jet 2");
		manager.waypoints1 = new GameObject[2];
		manager.waypoints2 = new GameObject[2];
		// Each hidden formation has three points stepping 2 right from x 10, past the view's right
		// edge. For f 0 the first path runs (10, 4), (12, 3), (14, 2) and its mirror runs (10,
		// -4), (12, -3), (14, -2). For f 1 each point moves 1 toward the middle, so the paths
		// start at (10, 3) and (10, -3).
		for (int f = 0; f < 2; f++) {
			manager.waypoints1[f] = make("Formation " + f, active: false);
			manager.waypoints1[f].AddComponent<WayPoints>();
			manager.waypoints2[f] = make("Formation 2." + f, active: false);
			manager.waypoints2[f].AddComponent<WayPoints2>();
			for (int p = 0; p < 3; p++) {
				make("Point " + p, manager.waypoints1[f].transform, 10 + 2 * p, 4 - f - p);
				make("Point " + p, manager.waypoints2[f].transform, 10 + 2 * p, -4 + f + p);
			}
		}
	}
}
