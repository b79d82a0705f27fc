/*
 * Runs a selection screen that steps through the Snake objects. Each step shows either the play
 * button for an owned or free index, or the buy panel with its price. Ownership flags ("car0" to
 * "car3"), the spendable "Totalscore" and the chosen index "setTexture" all live in PlayerPrefs.
 * Update re-reads them every frame, so a purchase written by buy or ifVideoWatched reaches the
 * cached fields one frame later. When the score is too low, openbuyy opens the video panel;
 * watchVideo then shows a rewarded ad, whose callback unlocks the item or restores the locked
 * view.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class inappurchase : MonoBehaviour
{
	public GameObject buyy;
	public GameObject[] otherThings;
	public float myTimer = 200;
	public GameObject playbtn;
	public GameObject[] Snake;
	public Text scoretxt;
	public Text dogprice;
	public int textureNo;
	public GameObject watchVideoPanel;
	private string car0;
	private string car1;
	private string car2;
	private string setTexture;
	private int purchasedcar0;
	private int purchasedcar1;
	private int purchasedcar2;
	private int purchasedcar3;
	private int purchasedcar4;
	private int purchasedcar5;
	private int purchasedcar6;
	private int purchasedcar7;
	private int purchasedcar8;
	private int purchasedcar9;
	private int purchasedcar10;
	private float sec;
	private gameplay gpPlay;
	/// <summary>
	/// Reset to 0 in Start each time this screen loads.
	/// </summary>
	public static int count = 0;
	private int scorecount;

	public static int set;

	void Start()
	{
		buyy.SetActive (false);
		watchVideoPanel.SetActive (false);
		gpPlay = FindObjectOfType (typeof(gameplay)) as gameplay;
		// Cached copy of the spendable score, refreshed again in Update; the price checks below
		// compare against this value.
		scorecount = PlayerPrefs.GetInt ("Totalscore");
		scorecount = PlayerPrefs.GetInt ("Totalscore");
		purchasedcar0 = PlayerPrefs.GetInt ("car0");
		purchasedcar1 = PlayerPrefs.GetInt ("car1");
		purchasedcar2 = PlayerPrefs.GetInt ("car2");
		purchasedcar3 = PlayerPrefs.GetInt ("car3");

		Debug.Log (scorecount);
		scoretxt.text = scorecount.ToString ();
		count = 0;

		// Index 0 is the free default, so the screen starts with Snake[0] visible and playable.
		textureNo = 0;
		Snake [0].SetActive (true);
		playbtn.SetActive (true);
	}

	void Update()
	{
		// Re-reading every frame keeps these fields in step with PlayerPrefs writes made by buy
		// and ifVideoWatched.
		scorecount = PlayerPrefs.GetInt ("Totalscore");

		purchasedcar0 = PlayerPrefs.GetInt ("car0");
		purchasedcar1 = PlayerPrefs.GetInt ("car1");
		purchasedcar2 = PlayerPrefs.GetInt ("car2");
		purchasedcar3 = PlayerPrefs.GetInt ("car3");
	}


	/// <summary>
	/// Moves one index forward, capped at 3. It shows the new Snake, hides the previous one, then
	/// picks the buttons from the cached ownership flag. Example: textureNo 1 with "car1" at 0
	/// becomes 2, hides Snake[1], shows Snake[2] and sets the price text to "$:5000".
	/// </summary>
	public void nexttextures()
	{
		if (textureNo < 3) {
			
			textureNo++;
			if (textureNo == 0) {
				buyy.gameObject.SetActive (false);
				playbtn.SetActive (true);
				PlayerPrefs.SetInt ("setTexture", textureNo);
			}
			if (textureNo == 1) {
				Snake [1].SetActive (true);
				Snake [textureNo - 1].SetActive (false);

				if (scorecount < 3000 && purchasedcar0 == 0) {				
					buyy.gameObject.SetActive (true);
					playbtn.SetActive (false);
					dogprice.text = "$:3000";
				}
				if (purchasedcar0 == 1) {
					playbtn.SetActive (true);
					buyy.gameObject.SetActive (false);
					PlayerPrefs.SetInt ("setTexture", textureNo);
					dogprice.text = "0";
				}
				// Checked after the owned case, so an unowned item shows the buy panel whatever
				// the score; the score test above adds nothing beyond this.
				if (purchasedcar0 == 0) {
					buyy.gameObject.SetActive (true);
					playbtn.SetActive (false);
					dogprice.text = "$:3000";
				}
			}
			if (textureNo == 2) {
				Snake [textureNo - 1].SetActive (false);
				Snake [2].SetActive (true);
				if (scorecount < 5000 && purchasedcar1 == 0) {
					playbtn.SetActive (false);
					buyy.gameObject.SetActive (true);
					dogprice.text = "$:5000";
				}
				if (purchasedcar1 == 1) {
					playbtn.SetActive (true);
					buyy.gameObject.SetActive (false);
					PlayerPrefs.SetInt ("setTexture", textureNo);
					dogprice.text = "0";
				}
				if (purchasedcar1 == 0) {
					buyy.gameObject.SetActive (true);
					playbtn.SetActive (false);
					dogprice.text = "$:5000";
				}
			}
			if (textureNo == 3) {
				Snake [textureNo - 1].SetActive (false);
				Snake [3].SetActive (true);
				if (scorecount < 7000 && purchasedcar2 == 0) {
					playbtn.SetActive (false);
					buyy.gameObject.SetActive (true);
					dogprice.text = "$:7000";
				}
				if (purchasedcar2 == 1) {
					playbtn.SetActive (true);
					buyy.gameObject.SetActive (false);
					// "setTexture" is written only when the item is owned, so browsing a locked
					// item keeps the last playable choice.
					PlayerPrefs.SetInt ("setTexture", textureNo);
					dogprice.text = "0";
				}
				if (purchasedcar2 == 0) {
					buyy.gameObject.SetActive (true);
					playbtn.SetActive (false);
					dogprice.text = "$:7000";
				}
			}
		}


	}

	/// <summary>
	/// Mirror of nexttextures that stops at 0 and hides the Snake one index above the new one.
	/// Index 0 always shows play and stores 0 as "setTexture".
	/// </summary>
	public void bcktextures(){
        print (scorecount);
		if (textureNo > 0) {
			textureNo--;	
		if(textureNo == 0){				
				Snake [0].SetActive (true);
				Snake [textureNo + 1].SetActive (false);
				buyy.gameObject.SetActive (false);
				playbtn.SetActive (true);
				dogprice.text = "0";
				PlayerPrefs.SetInt ("setTexture", textureNo);
			}
			if (textureNo == 1) {				
				Snake [textureNo + 1].SetActive (false);
				Snake [1].SetActive (true);

				if (scorecount < 3000 && purchasedcar0 == 0) {
					playbtn.SetActive (false);
					buyy.gameObject.SetActive (true);
					dogprice.text = "$:3000";
				}
				if (purchasedcar0 == 1) {
					buyy.gameObject.SetActive (false);
					PlayerPrefs.SetInt ("setTexture", textureNo);
					playbtn.SetActive (true);
					dogprice.text = "0";
				}
				if (purchasedcar0 == 0) {
				    buyy.gameObject.SetActive (true);
					playbtn.SetActive (false);
					dogprice.text = "$:3000";
				}
			}
			if (textureNo == 2) {				
				Snake [2].SetActive (true);
				Snake [textureNo + 1].SetActive (false);

				if (scorecount < 5000 && purchasedcar1 == 0) {
					playbtn.SetActive (false);
					buyy.gameObject.SetActive (true);
					dogprice.text = "$:5000";
				}
				if (purchasedcar1 == 1) {
					buyy.gameObject.SetActive (false);
					PlayerPrefs.SetInt ("setTexture", textureNo);
					playbtn.SetActive (true);
					dogprice.text = "0";
				}
				if (purchasedcar1 == 0) {
					buyy.gameObject.SetActive (true);
					playbtn.SetActive (false);
					dogprice.text = "$:5000";
				}
			}


		}
	}

	/// <summary>
	/// Spends score on the current index: 3000, 5000 and 7000 for indices 1 to 3, and 6000 for
	/// index 4. Example: scorecount 4200 at index 1 stores "Totalscore" 1200 and "car0" 1. The
	/// scorecount field itself changes on the next Update.
	/// </summary>
	public void buy(){
        playbtn.SetActive (true);
		// Re-shows the objects that openbuyy hides while the video panel is open.
		for (int m = 0; m < otherThings.Length; m++) {
			otherThings [m].SetActive (true);
		}
			
		if (textureNo == 1 && scorecount >= 3000) {
			buyy.gameObject.SetActive (false);
			PlayerPrefs.SetInt ("setTexture", textureNo);
			PlayerPrefs.SetInt ("Totalscore", scorecount - 3000);
			PlayerPrefs.SetInt ("car0", 1);
		}

		if (textureNo == 2 && scorecount >= 5000) {
			buyy.gameObject.SetActive (false);
			PlayerPrefs.SetInt ("setTexture", textureNo);
			PlayerPrefs.SetInt ("Totalscore", scorecount - 5000);
			PlayerPrefs.SetInt ("car1", 1);
		}

		if (textureNo == 3 && scorecount >= 7000) {
			buyy.gameObject.SetActive (false);
			PlayerPrefs.SetInt ("setTexture", textureNo);
			PlayerPrefs.SetInt ("Totalscore", scorecount - 7000);
			PlayerPrefs.SetInt ("car2", 1);
		}
		if (textureNo == 4 && scorecount >= 6000) {
			buyy.gameObject.SetActive (false);
			PlayerPrefs.SetInt ("setTexture", textureNo);
			PlayerPrefs.SetInt ("Totalscore", scorecount - 6000);
			PlayerPrefs.SetInt ("car3", 1);
		
		}

	}
    
    /// <summary>
    /// Loads build-index scene 2; the chosen item is passed only through the "setTexture"
    /// PlayerPrefs key.
    /// </summary>
    public void play() {
        Application.LoadLevel(2);
    }

	/// <summary>
	/// Buys straight away when the score covers the price of the current index. Otherwise it opens
	/// the video panel and hides otherThings, which stay hidden until close, buy or an ad result
	/// brings them back.
	/// </summary>
	public void openbuyy()
	{
        if (textureNo == 1 && scorecount >= 3000) {
			buy ();
		}

		else if(textureNo == 2 && scorecount >= 5000)
		{
			buy ();
		}

		else if(textureNo == 3 && scorecount >= 7000){
			buy();

		}else if(textureNo == 4 && scorecount >= 6000){
			buy();

		}else{
			
			watchVideoPanel.SetActive (true);
			buyy.SetActive (true);
			for (int m = 0; m < otherThings.Length; m++) {
			    otherThings [m].SetActive (false);
		    }
					}
		}

	/// <summary>
	/// Dismisses the video panel but leaves the buy panel up and play hidden, since the item is
	/// still locked.
	/// </summary>
	public void close()
	{
        watchVideoPanel.SetActive (false);
		buyy.SetActive (true);
		playbtn.SetActive (false);
		for (int m = 0; m < otherThings.Length; m++) {
			otherThings [m].SetActive (true);
		}
	}

	public void getCoins()
	{
		watchVideoPanel.SetActive (true);
		
	}

	/// <summary>
	/// Reached from AdCallbackhanler on a finished ad. It grants the current index by setting its
	/// flag and "setTexture" without taking any score.
	/// </summary>
	public void ifVideoWatched (){
		buyy.SetActive (false);
		playbtn.SetActive (true);

		if (textureNo == 1) {
			buyy.gameObject.SetActive (false);
			PlayerPrefs.SetInt ("setTexture", textureNo);
			dogprice.text = "0";
			PlayerPrefs.SetInt ("car0", 1);
		}
		if (textureNo == 2) {
			buyy.gameObject.SetActive (false);
			dogprice.text = "0";
			PlayerPrefs.SetInt ("setTexture", textureNo);
			PlayerPrefs.SetInt ("car1", 1);
		}
		if (textureNo == 3) {	
			buyy.gameObject.SetActive (false);
			dogprice.text = "0";
			PlayerPrefs.SetInt ("setTexture", textureNo);
			PlayerPrefs.SetInt ("car2", 1);
		}
		if (textureNo == 4) {
			dogprice.text = "0";
		    buyy.gameObject.SetActive (false);
			PlayerPrefs.SetInt ("setTexture", textureNo);
			PlayerPrefs.SetInt ("car3", 1);
		
		}
		watchVideoPanel.SetActive (false);
		for (int m = 0; m < otherThings.Length; m++) {
			otherThings [m].SetActive (true);
		}

	}

	/// <summary>
	/// Restores the locked view after a skipped or failed ad.
	/// </summary>
	public void ifVideoNotWatched (){
		buyy.SetActive (true);
		playbtn.SetActive (false);
		for (int m = 0; m < otherThings.Length; m++) {
			otherThings [m].SetActive (true);
		}
	}

	public void watchVideo()
	{
		// The panel is hidden right after the request. The unlock then depends on AdCallbackhanler
		// running later.
		ShowAd ("rewardedVideo");
		watchVideoPanel.SetActive (false);
	}


	public void NowatchVideo()
	{
	    watchVideoPanel.SetActive (false);
	}

	/// <summary>
	/// If the zone is not ready, no ad is shown and no callback runs, so neither ifVideoWatched nor
	/// ifVideoNotWatched is called.
	/// </summary>
	public void ShowAd(string zone = "rewardedVideo")
	{
		ShowOptions options = new ShowOptions ();
		options.resultCallback = AdCallbackhanler;

		if (Advertisement.IsReady (zone)) {
			Advertisement.Show (zone, options);
		}
	}

	/// <summary>
	/// Only a finished ad grants the item; skipped and failed results both return to the locked
	/// state.
	/// </summary>
	void AdCallbackhanler (ShowResult result) {
		switch (result) {
		case ShowResult.Finished:
			ifVideoWatched ();

			break;

		case ShowResult.Skipped:
			Debug.Log ("Ad Skipped");
			ifVideoNotWatched ();
			break;

		case ShowResult.Failed:
			Debug.Log ("Ad failed");
			ifVideoNotWatched ();

			break;

		}

	}

}
