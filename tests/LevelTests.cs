/*
 * Checks the level scene and its helper scripts by opening build index 2 through Scenes.Open and
 * advancing it with SceneTest's Play and Find. Tests share static state that survives between
 * scenes: PlayerPrefs, Time.timeScale, gameplay.Isdead and playerdead, transformer.shape and
 * eatgameplay.popshow. Level clears the previous scene's objects, coroutines and pending Destroys
 * before building a new one. A test can therefore reopen the level several times, as
 * TwoKillsCountTwice does. Most timed checks bracket a deadline with two Play calls, one just
 * short of it and one just past it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest {

	/// <summary>
	/// CurrentLevel must be saved before Open so that the level's Start reads the wanted level.
	/// </summary>
	static gameplay Level (int level) {
		Engine.EndScene ();
		PlayerPrefs.SetInt ("CurrentLevel", level);
		var game = (gameplay)Scenes.Open (2);
		Play (0.2f);
		return game;
	}

	static int[] ActiveEnemies (gameplay game) {
		// Indexes of active enemies, ascending. For example, level 7 gives {2, 3, 6, 7}.
		return Enumerable.Range (0, game.Enemy.Length).Where (e => game.Enemy [e].activeSelf).ToArray ();
	}

	[Fact]
	public void StartShowsOnlyTheLevelsEnemiesAndTheSavedPoints () {
		PlayerPrefs.SetInt ("Totalscore", 900);
		var game = Level (1);
		Assert.Equal (new[] { 0 }, ActiveEnemies (game));
		Assert.Equal ("1", game.EnemyLefttext.text);
		Assert.Equal ("900", game.totalScoreScene.text);
		Assert.False (game.Success.activeSelf || game.fail.activeSelf || game.pause.activeSelf);
		// FindGameObjectWithTag returns the first active Player, the robot built by Scenes.Level.
		Assert.Same (GameObject.FindGameObjectWithTag ("Player").transform, Find<bl_MiniMap> ().Target);
	}

	[Fact]
	public void ALevelWithSeveralEnemiesTurnsOnExactlyItsSet () {
		var game = Level (7);
		Assert.Equal (new[] { 2, 3, 6, 7 }, ActiveEnemies (game));
		Assert.Equal ("4", game.EnemyLefttext.text);
	}

	[Fact]
	public void AKillCountsAndTheLastOneWinsThreeSecondsLater () {
		var game = Level (1);
		gameplay.Isdead++;
		Play (0.2f);
		Assert.Equal ("0", game.EnemyLefttext.text);
		// 300 points per kill. "Totalscore" and "TotalScore" at 762 are separate keys, because the
		// PlayerPrefs dictionary compares keys by case.
		Assert.Equal (300, PlayerPrefs.GetInt ("Totalscore"));
		Assert.Equal ("300", game.totalScoreScene.text);
		Play (2.5f);
		Assert.False (game.Success.activeSelf);
		Play (0.5f);
		Assert.True (game.Success.activeSelf);
		Assert.Equal (300, PlayerPrefs.GetInt ("TotalScore"));
		Assert.Equal ("300", game.totalScoreSucces.text);
		Assert.False (game.cfpp.activeSelf || game.BikeControl.activeSelf || game.Map.activeSelf || game.AllCanvases.activeSelf);
		// At timeScale 0, every following Frame adds zero to Time.time, so WaitForSeconds
		// coroutines stop advancing.
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void TwoKillsCountTwiceAndOnlyTheLastWins () {
		// Level 2 has two enemies. Two kills give 600, and one kill leaves "1" with no win even
		// after 4. Two kills in the same frame still win.
		var game = Level (2);
		gameplay.Isdead++;
		Play (0.1f);
		gameplay.Isdead++;
		Play (0.1f);
		Assert.Equal (600, PlayerPrefs.GetInt ("Totalscore"));
		Play (3.1f);
		Assert.True (game.Success.activeSelf);

		game = Level (2);
		gameplay.Isdead++;
		Play (4f);
		Assert.Equal ("1", game.EnemyLefttext.text);
		Assert.False (game.Success.activeSelf);

		game = Level (2);
		gameplay.Isdead++;
		gameplay.Isdead++;
		Play (3.2f);
		Assert.Equal ("0", game.EnemyLefttext.text);
		Assert.True (game.Success.activeSelf);
	}

	[Fact]
	public void LosingShowsTheLosePanelTwoSecondsLaterWithTheLevelsScore () {
		var game = Level (2);
		gameplay.Isdead++;
		Play (0.1f);
		gameplay.playerdead = true;
		// Totals of 1.8 and then 2.2 bracket the two-second lose delay. The lose text shows 300
		// for the single kill.
		Play (1.8f);
		Assert.False (game.fail.activeSelf);
		Play (0.4f);
		Assert.True (game.fail.activeSelf);
		Assert.Equal ("300", game.totalScorefail.text);
		Assert.False (game.cfpp.activeSelf || game.BikeControl.activeSelf || game.Map.activeSelf || game.AllCanvases.activeSelf);
	}

	[Fact]
	public void PauseStopsTimeAndTheWinWaitUntilResume () {
		var game = Level (1);
		gameplay.Isdead++;
		Play (0.2f);
		game.exit ();
		Assert.True (game.pause.activeSelf);
		Assert.Equal (0, Time.timeScale);
		Assert.False (game.cfpp.activeSelf || game.BikeControl.activeSelf || game.Map.activeSelf || game.AllCanvases.activeSelf);
		Assert.False (GameObject.FindGameObjectWithTag ("Player").GetComponent<HealthBarC> ().enabled);
		// With timeScale 0, Time.time stays put during this Play, so the pending win does not come
		// due. The 0.2 played before the pause plus 3.1 after Resume passes the 3-second wait.
		Play (5f);
		Assert.False (game.Success.activeSelf);
		game.Resume ();
		Assert.Equal (1, Time.timeScale);
		Assert.False (game.pause.activeSelf);
		Assert.True (game.cfpp.activeSelf && game.BikeControl.activeSelf && game.Map.activeSelf && game.AllCanvases.activeSelf);
		Assert.True (GameObject.FindGameObjectWithTag ("Player").GetComponent<HealthBarC> ().enabled);
		Play (3.1f);
		Assert.True (game.Success.activeSelf);
	}

	[Fact]
	public void RestartAsksForAnAdAndTheSameScene () {
		var game = Level (1);
		game.Restart ();
		Assert.Equal ("adMobIntWithUnity", allAds.asked);
		Assert.Equal (1, PlayerPrefs.GetInt ("Restart"));
		Assert.Equal (2, Application.requestedLevel);
	}

	[Fact]
	public void NextLevelReportsTheWinAndMovesOnButNotPastTwenty () {
		// Opening level selection and playing one frame sets the static LevelManger.ins. It keeps
		// pointing at that script after Level ends the scene, which lets CompleteMission reach
		// LevelCompleted.
		Scenes.Open ("LevelSelection");
		Play (0.1f);
		var game = Level (3);
		game.CompleteMission ();
		Assert.Equal ("unityAdsWLeadbolt", allAds.asked);
		Assert.Equal (3, PlayerPrefs.GetInt ("Stars3"));
		Assert.Equal (4, PlayerPrefs.GetInt ("CurrentLevel"));
		Assert.Equal (2, Application.requestedLevel);

		// At level 20, CurrentLevel stays 20 because of the cap in LevelCompleted.
		game = Level (20);
		game.CompleteMission ();
		Assert.Equal (20, PlayerPrefs.GetInt ("CurrentLevel"));
	}

	[Fact]
	public void MainMenuAndVideoBonus () {
		var game = Level (1);
		game.ifVideoWatched ();
		Assert.Equal (2, PlayerPrefs.GetInt ("AttackCount"));
		game.mainmenu ();
		Assert.Equal (0, Application.requestedLevel);
	}

	[Fact]
	public void PoisonKillsThePlayerWithTheChosenSkinsBody () {
		// Skin index 2 selects deathBody[2]. Its clone is expected at the player's position of (1,
		// 2, 3).
		PlayerPrefs.SetInt ("setTexture", 2);
		var game = Level (1);
		var trap = Find<poison> ();
		trap.Player.transform.position = new Vector3 (1, 2, 3);
		Scenes.Touch (trap.gameObject, trap.Player);
		Assert.False (trap.Player.activeSelf);
		Assert.Equal (new Vector3 (1, 2, 3), Engine.objects.Single (o => o.name == "Death body 2(Clone)").transform.position);
		Assert.True (game.fail.activeSelf);
		Assert.False (game.Map.activeSelf || game.cfpp.activeSelf || game.totalScoreScene.gameObject.activeSelf);
	}

	[Fact]
	public void TheRobotTurnsBikeAndBackOnTime () {
		Level (1);
		var shift = Find<transformer> ();
		Assert.False (shift.bike.gameObject.activeSelf || shift.Robotbtn.activeSelf);
		Assert.True (shift.bikeBtn.activeSelf);

		shift.Transformer.transform.position = new Vector3 (5, 0, 1);
		shift.transformBike ();
		Assert.Equal (1, shift.GetComponent<AudioSource> ().plays);
		Assert.True (transformer.shape);
		Assert.False (shift.bikeBtn.activeSelf || shift.Controls [0].activeSelf || shift.cam [1].activeSelf || shift.cam [2].activeSelf);
		Assert.True (shift.cam [0].activeSelf && shift.bike.gameObject.activeSelf);
		Assert.Equal (new Vector3 (5, 0, 1), shift.bikesControlwali.transform.position);
		Assert.Equal ("revive", shift.robot.state);
		Assert.Equal ("Bike", shift.bike.state);
		// Totals of 2.6 and 3.6 bracket the switch to bike. The minimap is then expected to follow
		// the bike rider.
		Play (2.6f);
		Assert.False (shift.robot.gameObject.activeSelf);
		Assert.True (shift.Transformer.activeSelf);
		Play (1f);
		Assert.False (shift.cam [0].activeSelf || shift.bike.gameObject.activeSelf || shift.Transformer.activeSelf);
		Assert.True (shift.cam [2].activeSelf && shift.Controls [1].activeSelf && shift.bikesControlwali.activeSelf && shift.Robotbtn.activeSelf);
		Assert.Same (shift.bikesControlwali.transform, Find<bl_MiniMap> ().Target);

		shift.bikesControlwali.transform.position = new Vector3 (9, 0, 2);
		shift.transformRobot ();
		Assert.Equal (2, shift.GetComponent<AudioSource> ().plays);
		Assert.False (transformer.shape);
		Assert.False (shift.Robotbtn.activeSelf || shift.Controls [1].activeSelf || shift.bikesControlwali.activeSelf || shift.robotMESH.gameObject.activeSelf);
		Assert.True (shift.Transformer.activeSelf && shift.robot.gameObject.activeSelf && shift.bike.gameObject.activeSelf && shift.cam [0].activeSelf);
		Assert.Equal (new Vector3 (9, 0, 2), shift.Transformer.transform.position);
		Assert.Equal ("reverse", shift.robot.state);
		Assert.Equal ("robot", shift.bike.state);
		// The way back shows the mesh by 0.6, turns on robot camera and controls by 3.6, and shows
		// the bike button by 4.6.
		Play (0.6f);
		Assert.True (shift.robotMESH.gameObject.activeSelf);
		Play (3f);
		Assert.False (shift.bike.gameObject.activeSelf || shift.cam [0].activeSelf || shift.bikeBtn.activeSelf);
		Assert.True (shift.cam [1].activeSelf && shift.Controls [0].activeSelf);
		Play (1f);
		Assert.True (shift.bikeBtn.activeSelf);
	}

	[Fact]
	public void AnEnemyTurnsRobotWithItsAiOffThenBackThenFrozen () {
		var game = Level (1);
		var shift = Find<testTransform> ();
		var ai = shift.Transformer.GetComponent<AIsetC> ();
		// Touch delivers enemy 0's collider. Both AI scripts are expected off until a total of
		// 4.6, and freeze is expected set by 6.6.
		Scenes.Touch (shift.gameObject, game.Enemy [0]);
		Assert.Equal (1, shift.GetComponent<AudioSource> ().plays);
		Assert.True (shift.robot.gameObject.activeSelf);
		Assert.False (shift.robotMESH.activeSelf);
		Assert.Equal ("reverse", shift.robot.state);
		Assert.Equal ("robot", shift.bike.state);
		Assert.False (ai.enabled || shift.Transformer.GetComponent<PatrollingAiC> ().enabled);
		Play (0.6f);
		Assert.True (shift.robotMESH.activeSelf);
		Play (3f);
		Assert.False (shift.bike.gameObject.activeSelf);
		Play (1f);
		Assert.True (ai.enabled && shift.Transformer.GetComponent<PatrollingAiC> ().enabled);
		Assert.False (ai.freeze);
		Play (2f);
		Assert.True (ai.freeze);
	}

	[Fact]
	public void OnlyTheFirstEnemyContactStartsTheRobot () {
		var game = Level (1);
		var shift = Find<testTransform> ();
		// A Player contact must leave the trigger untouched, with no sound and the mesh still
		// shown. After the first enemy contact, a repeat contact must not play the sound again.
		Scenes.Touch (shift.gameObject, GameObject.FindGameObjectWithTag ("Player"));
		Assert.Equal (0, shift.GetComponent<AudioSource> ().plays);
		Assert.True (shift.robotMESH.activeSelf);
		Scenes.Touch (shift.gameObject, game.Enemy [0]);
		Play (1f);
		Scenes.Touch (shift.gameObject, game.Enemy [0]);
		Assert.Equal (1, shift.GetComponent<AudioSource> ().plays);
		Assert.True (shift.robotMESH.activeSelf);
	}

	[Fact]
	public void TheLevelTextIsTypedOneLetterAtATime () {
		Level (3);
		var text = Find<textshow> ().textComp [2];
		Assert.Equal ("L", text.text);
		// One letter shows at start and a second one after 0.3. The full line shows by 10.3.
		Play (0.3f);
		Assert.Equal ("Le", text.text);
		Play (10f);
		Assert.Equal ("Level 3: destroy the enemies", text.text);
	}

	[Fact]
	public void EachPopshowSignalGivesOneExpPopupAndTheSpawnGoesAfterEightSeconds () {
		Level (1);
		var spawn = Find<RespawnMonsterC> ();
		eatgameplay.popshow = true;
		Play (0.3f);
		// After each raise the flag must have been cleared, since exactly one new popup appears
		// per raise.
		Assert.Single (Engine.objects, o => o.GetComponent<DamagePopupC> () != null && o.GetComponent<DamagePopupC> ().damage == "Exp 10");
		eatgameplay.popshow = true;
		Play (0.1f);
		Assert.Equal (2, Engine.objects.Count (o => o.GetComponent<DamagePopupC> () != null && o.GetComponent<DamagePopupC> ().damage == "Exp 10"));
		// Object's bool conversion is false once destroyed. Totals of 7.6 and 8.0 bracket the
		// spawn point's removal at eight seconds.
		Assert.True (spawn);
		Play (7.2f);
		Assert.True (spawn);
		Play (0.4f);
		Assert.False (spawn);
	}
}
