// Plays the game as the example does: a fresh engine, the example's scenes, frames run by hand.
// The engine is one static world, so the tests run one at a time.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Prime31;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable {
	static readonly TextWriter console = Console.Out;
	protected readonly StringWriter log = new StringWriter();

	protected Play() {
		Console.SetOut(log);
		Engine.Reset();
		// A new run of the game: no handler left on the services by an earlier test.
		foreach (Type t in typeof(GoogleIABManager).Assembly.GetTypes().Where(t => t.Namespace == "Prime31"))
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic).Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType)))
				f.SetValue(null, null);
		Jeep.is_allow = true;
		Player.is_ground = false;
		ShipSelection.is_succeed = ShipSelection.is_clicked = false;
		UnityEngine.Random.InitState(1);
		Scenes.register();
	}

	public void Dispose() { Console.SetOut(console); }

	protected string Log => log.ToString();

	// Start-up, then the menu that it loads 5 s in.
	protected void Menu() {
		Engine.LoadScene(0);
		Wait(5.1f);
	}

	protected void Game(int ship = 0) {
		PlayerPrefs.SetInt("selected_ship", ship);
		Engine.LoadScene(2);
		Engine.Frame();
	}

	protected static void Wait(float seconds) { Engine.Run(seconds); }
	protected static GameObject Obj(string name) => GameObject.Find(name);
	protected static bool Shown(string name) => Obj(name) != null;
	protected static T Get<T>() => Engine.sceneObjects.Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
	protected static int Pref(string key) => PlayerPrefs.GetInt(key);
	protected static Player Ship => Get<Player>();
	protected static EnemyManager Waves => Get<EnemyManager>();

	// Sends a pooled enemy in at a place and lets its Start run.
	protected static GameObject Spawn(GameObject enemy, float x, float y) {
		enemy.transform.position = new Vector3(x, y, 0);
		enemy.SetActive(true);
		Engine.Frame();
		return enemy;
	}

	// A shot (the ship's bullet or laser, an enemy bullet) that reaches the target.
	protected static void Hit(GameObject target, GameObject shot, int times = 1) {
		for (int i = 0; i < times; i++) {
			UnityEngine.Object.Instantiate(shot, target.transform.position, Quaternion.identity);
			Engine.Frame();
		}
	}

	// An answer of a service that only a test raises, such as the store's paid answer.
	protected static void Raise(Type manager, string name, params object[] args) {
		((Delegate)manager.GetField(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null))?.DynamicInvoke(args);
	}
}
