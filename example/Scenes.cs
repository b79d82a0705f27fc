/*
 * Builds each scene's objects by hand and drives the game through Engine.Frame, from the loading
 * scene through a won level 1. Control passes from scene to scene through
 * Application.requestedLevel. A script sets it, and Frame ends the open scene on that same frame.
 * Open then clears it, builds the asked-for scene with one builder method per scene and returns
 * that scene's main script. Each builder creates GameObjects, which register in Engine.objects,
 * and wires them to the script's public fields before any frame runs Start. The scenes also share
 * PlayerPrefs and the static gameplay.Isdead counter.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the host's part on the Unity stand-in: builds each scene's objects as the editor would, one
/// method a scene, plays frames and presses the buttons a player would.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Seconds per played frame. With timeScale 1, the 100-frame loops below cover at most 10
	/// seconds of game time.
	/// </summary>
	public const float frame = 0.1f;

	/// <summary>
	/// Plays the game from the loading scene through a won level 1 to the next level.
	/// </summary>
	static void Main () {
		Open (0);
		PlayUntilLoad ();
		// The cast holds only if the loading scene asked for build index 1, which Open answers
		// with Menu.
		var menu = (guimenu)Open (Application.requestedLevel);
		// One frame runs Start on the menu before PlayGame is pressed.
		Engine.Frame (frame);
		menu.PlayGame ();
		PlayUntilLoad ();
		Open (Application.requestedLevel);
		// This frame runs LevelManger.Start, which sets LevelManger.ins. Without it, ins would
		// still be null on the next line.
		Engine.Frame (frame);
		LevelManger.ins.PlayLevel (1);
		// PlayLevel has already set requestedLevel to 2, so the loop condition fails at once and
		// no frame is played here.
		PlayUntilLoad ();
		var game = (gameplay)Open (Application.requestedLevel);
		Engine.Frame (frame);
		Engine.Frame (frame);
		Show (game);
		Console.WriteLine ("enemy 0 dies");
		// A kill is counted by raising the static counter, as the tests do.
		gameplay.Isdead++;
		// Stops at the win panel or after 100 frames. Show runs on every tenth frame, that is,
		// once per second of game time.
		for (int f = 0; f < 100 && !game.Success.activeSelf; f++) {
			Engine.Frame (frame);
			if (f % 10 == 0) {
				Show (game);
			}
		}
		Show (game);
		game.CompleteMission ();
		Engine.Frame (frame);
		// LevelCompleted moves CurrentLevel on by one, capped at 20, so a reported win of level 1
		// prints 2.
		Console.WriteLine ("CurrentLevel: " + PlayerPrefs.GetInt ("CurrentLevel") + ", scene asked for: " + Application.requestedLevel);
	}

	static void PlayUntilLoad () {
		// If no script asks for a scene within 100 frames, requestedLevel stays null, and the
		// following Open(null) matches no case and returns null.
		for (int f = 0; f < 100 && Application.requestedLevel == null; f++) {
			Engine.Frame (frame);
		}
	}

	static void Show (gameplay game) {
		// Checked in the order win, lose, pause. When several panels are on, only the first one
		// found is named.
		string panel = game.Success.activeSelf ? "win" : game.fail.activeSelf ? "lose" : game.pause.activeSelf ? "pause" : "none";
		Console.WriteLine ("enemies left: " + game.EnemyLefttext.text + ", points: " + game.totalScoreScene.text + ", panel: " + panel);
	}

	/// <summary>
	/// Builds the scene that was asked for, by build index or name, and returns its main script.
	/// </summary>
	public static MonoBehaviour Open (object scene) {
		Console.WriteLine ("== scene " + scene);
		// Cleared first because Frame calls EndScene whenever a request is pending. A stale
		// request would wipe the new scene on its first frame.
		Application.requestedLevel = null;
		// Only a build index updates loadedLevel. Opening by name leaves the previous index in
		// place.
		if (scene is int) {
			Application.loadedLevel = (int)scene;
		}
		// Constant patterns match the boxed int or the string. Any other scene, including null,
		// falls through to null.
		switch (scene) {
		case 0: return Obj ("Loading").AddComponent<loading> ();
		case 1: return Menu ();
		case 2: return Level ();
		case "LevelSelection": return Obj ("Level selection").AddComponent<LevelManger> ();
		case "Shop": return Shop ();
		}
		return null;
	}

	/// <summary>
	/// Physics: a trigger whose collider is on is entered by the other object's collider.
	/// </summary>
	public static void Touch (GameObject trigger, GameObject other) {
		// A disabled collider sends nothing. Otherwise every script on the trigger that has
		// OnTriggerEnter receives the other object's collider.
		if (trigger.GetComponent<Collider> ().enabled) {
			trigger.SendMessage ("OnTriggerEnter", other.GetComponent<Collider> ());
		}
	}

	/// <summary>
	/// Inactive objects still sit in Engine.objects, but Frame skips their scripts until they are
	/// activated.
	/// </summary>
	static GameObject Obj (string name, bool active = true) {
		var o = new GameObject (name);
		o.SetActive (active);
		return o;
	}

	static T Add<T> (string name) where T : Component, new () {
		return Obj (name).AddComponent<T> ();
	}

	/// <summary>
	/// The robot is built active and the bike inactive, so FindGameObjectWithTag("Player") finds
	/// the robot.
	/// </summary>
	static GameObject Rider (string name, bool active) {
		var o = Obj (name, active);
		o.tag = "Player";
		o.AddComponent<HealthBarC> ();
		o.AddComponent<BoxCollider> ();
		return o;
	}

	static guimenu Menu () {
		var menu = Add<guimenu> ("Menu");
		menu.Mainmenu = Obj ("Main menu");
		menu.quitMenu = Obj ("Quit dialog");
		menu.rateUs = Obj ("Rate prompt");
		menu.play = Add<Button> ("Play");
		menu.more = Add<Button> ("More apps");
		menu.rate = Add<Button> ("Rate");
		menu.exit = Add<Button> ("Exit");
		menu.volumeBtn = Add<Button> ("Volume");
		menu.volumeBtn.gameObject.AddComponent<Image> ();
		return menu;
	}

	/// <summary>
	/// The level: gameplay with 12 enemies, the player's robot and bike rider with the transformer,
	/// the minimap, the level texts, a poison trap, an enemy that turns robot and a spawn point.
	/// </summary>
	static gameplay Level () {
		var robot = Rider ("Player robot", true);
		var bikeRider = Rider ("Player bike", false);
		Add<bl_MiniMap> ("Minimap");
		var game = Add<gameplay> ("Gameplay");
		game.cfpp = Obj ("Robot controls");
		game.BikeControl = Obj ("Bike controls", false);
		// All 12 enemies start active. The tests expect level start to turn off every enemy
		// outside the level's set.
		game.Enemy = new GameObject[12];
		for (int e = 0; e < game.Enemy.Length; e++) {
			game.Enemy [e] = Obj ("Enemy " + e);
			game.Enemy [e].tag = "Enemy";
			game.Enemy [e].AddComponent<BoxCollider> ();
		}
		game.Success = Obj ("Win panel");
		game.fail = Obj ("Lose panel");
		game.pause = Obj ("Pause panel");
		game.AllCanvases = Obj ("Canvases");
		game.Map = Obj ("Map");
		game.SceneCam = Obj ("Scene camera");
		game.EnemyLefttext = Add<Text> ("Enemies left");
		game.totalScoreScene = Add<Text> ("Points");
		game.totalScoreSucces = Add<Text> ("Win points");
		game.totalScorefail = Add<Text> ("Lose points");

		var shift = Add<transformer> ("Transform buttons");
		shift.gameObject.AddComponent<AudioSource> ();
		shift.robot = Add<Animator> ("Robot animation");
		shift.robotMESH = Add<Renderer> ("Robot mesh");
		shift.bike = Add<Animator> ("Bike animation");
		// Index 0 is the transform camera, 1 the robot camera and 2 the bike camera. Only the
		// robot camera starts on. Controls[0] is robot control and Controls[1] bike control.
		shift.cam = new GameObject[] { Obj ("Transform camera", false), Obj ("Robot camera"), Obj ("Bike camera", false) };
		shift.bikesControlwali = bikeRider;
		shift.Controls = new GameObject[] { game.cfpp, game.BikeControl };
		shift.Transformer = robot;
		shift.Robotbtn = Obj ("Robot button");
		shift.bikeBtn = Obj ("Bike button");

		var text = Add<textshow> ("Level text");
		// Index l holds the text for level l + 1. For example, level 3 uses textComp[2].
		text.textComp = new Text[20];
		for (int l = 0; l < text.textComp.Length; l++) {
			text.textComp [l] = Add<Text> ("Level " + (l + 1) + " text");
			text.textComp [l].text = "Level " + (l + 1) + ": destroy the enemies";
		}

		var trap = Add<poison> ("Poison");
		trap.gameObject.AddComponent<BoxCollider> ();
		// One body per skin index. Instantiate names a copy of body 2 "Death body 2(Clone)".
		trap.deathBody = new Transform[4];
		for (int s = 0; s < trap.deathBody.Length; s++) {
			trap.deathBody [s] = Obj ("Death body " + s).transform;
		}
		trap.Player = robot;
		trap.gamePlay = game.gameObject;
		trap.fail = game.fail;
		trap.map = game.Map;
		trap.cfpp = game.cfpp;
		trap.score = game.totalScoreScene.gameObject;

		var enemyShift = Add<testTransform> ("Enemy transform trigger");
		enemyShift.gameObject.AddComponent<BoxCollider> ();
		enemyShift.gameObject.AddComponent<AudioSource> ();
		enemyShift.robot = Add<Animator> ("Enemy robot animation");
		enemyShift.robotMESH = Obj ("Enemy robot mesh");
		enemyShift.bike = Add<Animator> ("Enemy bike animation");
		enemyShift.Transformer = Obj ("Enemy AI");
		enemyShift.Transformer.AddComponent<AIsetC> ();
		enemyShift.Transformer.AddComponent<PatrollingAiC> ();

		// Instantiate given this Transform returns the copy's Transform, on a clone that also
		// carries a copied DamagePopupC.
		Add<RespawnMonsterC> ("Spawn point").popup = Add<DamagePopupC> ("Damage popup").transform;
		return game;
	}

	static inappurchase Shop () {
		var shop = Add<inappurchase> ("Shop");
		shop.buyy = Obj ("Buy button");
		shop.playbtn = Obj ("Play button");
		shop.watchVideoPanel = Obj ("Video offer");
		shop.otherThings = new GameObject[] { Obj ("Arrows"), Obj ("Back button") };
		shop.Snake = new GameObject[4];
		for (int s = 0; s < shop.Snake.Length; s++) {
			shop.Snake [s] = Obj ("Skin " + s, false);
		}
		shop.scoretxt = Add<Text> ("Points");
		shop.dogprice = Add<Text> ("Price");
		return shop;
	}
}
