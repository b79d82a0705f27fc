/*
 * Opens the menu, level-selection and gameplay scenes, presses their buttons by calling the
 * handlers directly, then checks what was recorded: Application.requestedLevel, allAds.asked,
 * AudioListener.volume, Application.hasQuit and Application.openedURL. Each test opens a scene and
 * runs a tenth of a second of frames with Play so start-up code runs. SceneTest resets only the
 * requested level and PlayerPrefs, so tests that read other shared statics reset them first.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest {

	[Fact]
	public void BootAsksForTheMenu () {
		Scenes.Open (0);
		Play (0.1f);
		// requestedLevel holds whatever the scene asked for: an index here, and a scene name in
		// the next test.
		Assert.Equal (1, Application.requestedLevel);
	}

	[Fact]
	public void PlayAsksForAnAdThenLevelSelection () {
		var menu = (guimenu)Scenes.Open (1);
		Play (0.1f);
		// Cleared after the start-up frames so only an ad asked for by PlayGame counts.
		allAds.asked = null;
		menu.PlayGame ();
		Assert.Equal ("unityAds", allAds.asked);
		Assert.Equal ("LevelSelection", Application.requestedLevel);
	}

	[Fact]
	public void SoundTogglesWithItsSprite () {
		// Starting at 0.5 shows the toggle does not restore the old volume: 0.5 goes to 0, then 0
		// goes to 1.
		AudioListener.volume = 0.5f;
		var menu = (guimenu)Scenes.Open (1);
		Play (0.1f);
		menu.triggerAudio ();
		Assert.Equal (0, AudioListener.volume);
		Assert.Equal ("off", menu.volumeBtn.GetComponent<Image> ().sprite.name);
		menu.triggerAudio ();
		Assert.Equal (1, AudioListener.volume);
		Assert.Equal ("on", menu.volumeBtn.GetComponent<Image> ().sprite.name);
	}

	[Fact]
	public void LeavingGoesThroughRateThenQuit () {
		Application.hasQuit = false;
		var menu = (guimenu)Scenes.Open (1);
		Play (0.1f);
		Assert.False (menu.quitMenu.activeSelf);
		Assert.False (menu.rateUs.activeSelf);
		// Leaving goes through the rate panel, then the quit panel, and the main buttons stay
		// disabled while either is up.
		menu.ExitGame ();
		Assert.False (menu.Mainmenu.activeSelf);
		Assert.True (menu.rateUs.activeSelf);
		Assert.False (menu.play.enabled || menu.rate.enabled || menu.more.enabled || menu.exit.enabled || menu.volumeBtn.enabled);
		menu.noRate ();
		Assert.False (menu.rateUs.activeSelf);
		Assert.True (menu.quitMenu.activeSelf);
		menu.NoPress ();
		Assert.False (menu.quitMenu.activeSelf);
		Assert.True (menu.Mainmenu.activeSelf);
		Assert.True (menu.play.enabled && menu.rate.enabled && menu.more.enabled && menu.exit.enabled && menu.volumeBtn.enabled);

		// The second pass takes the rate-now branch, where ok brings the buttons back without
		// quitting and only YesPress sets hasQuit.
		menu.ExitGame ();
		menu.rateNow ();
		Assert.False (menu.rateUs.activeSelf);
		Assert.True (menu.quitMenu.activeSelf);
		Assert.False (menu.play.enabled);
		menu.ok ();
		Assert.True (menu.play.enabled && menu.rate.enabled && menu.more.enabled && menu.exit.enabled && menu.volumeBtn.enabled);
		Assert.False (Application.hasQuit);
		menu.YesPress ();
		Assert.True (Application.hasQuit);
	}

	[Fact]
	public void StoreButtonsOpenTheirAddresses () {
		var menu = (guimenu)Scenes.Open (1);
		menu.rateWindow ();
		Assert.Equal ("market://details?id=" + allAds.PACKAGE_NAME, Application.openedURL);
		menu.moreApps ();
		Assert.Equal (allAds.MORE_APPS_URL, Application.openedURL);
		var game = (gameplay)Scenes.Open (2);
		// Cleared so the gameplay rate check cannot pass on a URL left by the menu.
		Application.openedURL = null;
		game.rateWindow ();
		Assert.Equal ("market://details?id=" + allAds.PACKAGE_NAME, Application.openedURL);
		game.FuriousSnake ();
		Assert.EndsWith ("furious.tiger", Application.openedURL);
		game.FuriousBear ();
		Assert.EndsWith ("bear.furious", Application.openedURL);
		game.Furiousdragon ();
		Assert.EndsWith ("wolf.furious", Application.openedURL);
	}

	[Fact]
	public void ALevelButtonSavesTheLevelAndOpensTheLevelScene () {
		Scenes.Open ("LevelSelection");
		Play (0.1f);
		LevelManger.ins.PlayLevel (5);
		Assert.Equal (5, PlayerPrefs.GetInt ("CurrentLevel"));
		Assert.Equal (2, Application.requestedLevel);
	}
}
