/*
 * Drives the shop scene's skin carousel and its two ways to unlock a skin: paying points from the
 * Totalscore preference, or finishing a rewarded video. Shop seeds Totalscore before opening the
 * scene so start-up reads it, and Next steps forward, then runs frames so the buttons reflect the
 * new skin. The tests pin down the mapping: skin 0 is free, and skins 1, 2 and 3 cost 3000, 5000
 * and 7000 and are owned through car0, car1 and car2. An owned skin that is shown is stored in
 * setTexture.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class ShopTests : SceneTest {

	static inappurchase Shop (int points) {
		PlayerPrefs.SetInt ("Totalscore", points);
		var shop = (inappurchase)Scenes.Open ("Shop");
		Play (0.1f);
		return shop;
	}

	static void Next (inappurchase shop, int times) {
		for (int t = 0; t < times; t++) {
			shop.nexttextures ();
		}
		Play (0.1f);
	}

	static void AssertLocked (inappurchase shop, string price) {
		Assert.True (shop.buyy.activeSelf);
		Assert.False (shop.playbtn.activeSelf);
		// Locked means buy is shown, play is hidden and the price text is in the $:amount form.
		Assert.Equal (price, shop.dogprice.text);
	}

	[Fact]
	public void BrowsingShowsOneSkinAtATimeLockedOrOwned () {
		var shop = Shop (0);
		Assert.True (shop.Snake [0].activeSelf && shop.playbtn.activeSelf);
		Assert.False (shop.buyy.activeSelf);
		Next (shop, 1);
		Assert.False (shop.Snake [0].activeSelf);
		Assert.True (shop.Snake [1].activeSelf);
		AssertLocked (shop, "$:3000");
		Next (shop, 1);
		AssertLocked (shop, "$:5000");
		Next (shop, 2);
		Assert.Equal (3, shop.textureNo);
		Assert.True (shop.Snake [3].activeSelf);
		Assert.False (shop.Snake [2].activeSelf);
		AssertLocked (shop, "$:7000");

		// Marks skin 2 owned directly in PlayerPrefs, so stepping back onto it must then show it
		// as owned, priced 0 and chosen.
		PlayerPrefs.SetInt ("car1", 1);
		Play (0.1f);
		shop.bcktextures ();
		Assert.True (shop.Snake [2].activeSelf && shop.playbtn.activeSelf);
		Assert.False (shop.Snake [3].activeSelf || shop.buyy.activeSelf);
		Assert.Equal ("0", shop.dogprice.text);
		Assert.Equal (2, PlayerPrefs.GetInt ("setTexture"));
		shop.bcktextures ();
		AssertLocked (shop, "$:3000");
		// Two more steps walk from 2 to 1 to 0, the free skin, which resets setTexture to 0.
		shop.bcktextures ();
		shop.bcktextures ();
		Assert.Equal (0, shop.textureNo);
		Assert.True (shop.Snake [0].activeSelf && shop.playbtn.activeSelf);
		Assert.False (shop.Snake [1].activeSelf || shop.buyy.activeSelf);
		Assert.Equal (0, PlayerPrefs.GetInt ("setTexture"));
	}

	[Fact]
	public void EnoughPointsBuyTheSkin () {
		// 3500 covers skin 1's price of 3000, leaving 500.
		var shop = Shop (3500);
		Next (shop, 1);
		shop.openbuyy ();
		Assert.Equal (500, PlayerPrefs.GetInt ("Totalscore"));
		Assert.Equal (1, PlayerPrefs.GetInt ("car0"));
		Assert.Equal (1, PlayerPrefs.GetInt ("setTexture"));
		Assert.False (shop.buyy.activeSelf);
		Assert.True (shop.playbtn.activeSelf);
		shop.play ();
		Assert.Equal (2, Application.requestedLevel);
	}

	[Fact]
	public void TooFewPointsOpenTheVideoOfferAndCloseLeavesTheSkinLocked () {
		// 4000 is short of skin 2's 5000, so buying opens the video offer instead and charges
		// nothing.
		var shop = Shop (4000);
		Next (shop, 2);
		shop.openbuyy ();
		Assert.True (shop.watchVideoPanel.activeSelf);
		Assert.False (shop.otherThings [0].activeSelf);
		Assert.Equal (4000, PlayerPrefs.GetInt ("Totalscore"));
		Assert.Equal (0, PlayerPrefs.GetInt ("car1"));
		shop.close ();
		Assert.False (shop.watchVideoPanel.activeSelf);
		Assert.True (shop.otherThings [0].activeSelf);
		AssertLocked (shop, "$:5000");
		Assert.Equal (0, PlayerPrefs.GetInt ("car1"));
		shop.getCoins ();
		Assert.True (shop.watchVideoPanel.activeSelf);
		shop.NowatchVideo ();
		Assert.False (shop.watchVideoPanel.activeSelf);
	}

	[Fact]
	public void SkinThreeSellsAtItsShownPrice () {
		var shop = Shop (6000);
		Next (shop, 3);
		AssertLocked (shop, "$:7000");
		shop.openbuyy ();
		Assert.True (shop.watchVideoPanel.activeSelf);
		Assert.Equal (6000, PlayerPrefs.GetInt ("Totalscore"));
		Assert.Equal (0, PlayerPrefs.GetInt ("car2"));

		// Reopening the shop with 7500 buys the same skin: 7500 minus 7000 leaves 500.
		shop = Shop (7500);
		Next (shop, 3);
		shop.openbuyy ();
		Assert.Equal (500, PlayerPrefs.GetInt ("Totalscore"));
		Assert.Equal (1, PlayerPrefs.GetInt ("car2"));
	}

	[Fact]
	public void AFinishedVideoUnlocksAndChoosesTheSkin () {
		var shop = Shop (0);
		Next (shop, 1);
		shop.getCoins ();
		// readyAd sets the result that the next watchVideo gets.
		Advertisement.readyAd = ShowResult.Finished;
		shop.watchVideo ();
		Assert.Equal (1, PlayerPrefs.GetInt ("car0"));
		Assert.Equal (1, PlayerPrefs.GetInt ("setTexture"));
		Assert.Equal ("0", shop.dogprice.text);
		Assert.True (shop.playbtn.activeSelf);
		Assert.False (shop.buyy.activeSelf || shop.watchVideoPanel.activeSelf);
		Assert.Equal (0, PlayerPrefs.GetInt ("Totalscore"));
	}

	[Fact]
	public void ASkippedFailedOrMissingVideoLeavesTheSkinLocked () {
		var shop = Shop (0);
		Next (shop, 1);
		Advertisement.readyAd = ShowResult.Skipped;
		shop.watchVideo ();
		AssertLocked (shop, "$:3000");
		Advertisement.readyAd = ShowResult.Failed;
		shop.watchVideo ();
		AssertLocked (shop, "$:3000");
		// The Failed result was used up by the previous call, leaving no ad for the third.
		Assert.Null (Advertisement.readyAd);
		shop.watchVideo ();
		AssertLocked (shop, "$:3000");
		Assert.Equal (0, PlayerPrefs.GetInt ("car0"));
		Assert.Equal (0, PlayerPrefs.GetInt ("setTexture"));
	}
}
