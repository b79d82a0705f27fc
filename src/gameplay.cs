/*
 * Runs one level. Start resets the panels and time scale and reads the saved score and level.
 * Update then enables the enemy set for that level once, turns the static Isdead count into kills
 * and score, and starts the win or lose coroutine. Other scripts signal it through the static
 * playerdead and Isdead fields and reach the running instance through ins. The pause, resume,
 * restart and menu buttons call its public methods, which toggle the same panels and
 * Time.timeScale that the coroutines change.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Level controller: enables this level's enemies, counts kills from the static Isdead count, adds
/// score and shows the win, lose and pause panels. Other scripts talk to it through the static
/// flags and ins.
/// </summary>
public class gameplay : MonoBehaviour {

	/// <summary>
	/// Other code sets this when the player dies. Update reads it, starts the fail coroutine and
	/// clears it, so that coroutine starts once per death.
	/// </summary>
	[HideInInspector]
	public static bool playerdead;
	/// <summary>
	/// Static, so the value survives scene loads, and Start does not reset it; deaths not yet taken
	/// from an earlier scene are counted by the next Update here.
	/// </summary>
	[SeparatorAttribute("General")]
	[HideInInspector]
	public static int Isdead = 0;
	private float myTimer = 0;
	/// <summary>
	/// Enemies still to kill. The level table in Update sets it once, and each death taken from
	/// Isdead lowers it by one; reaching 0 starts the win path.
	/// </summary>
	private int EnemyLeft;
	public Text EnemyLefttext;
	private int TotalScore;
	public GameObject cfpp;

	public GameObject BikeControl;
	[SeparatorAttribute("Arrays")]
	public GameObject[] Enemy;
	[SeparatorAttribute("GUI")]
	public GameObject Success;
	public GameObject fail;
	public GameObject pause;
	public GameObject AllCanvases;
	public Text totalScoreScene;
	public Text totalScoreSucces;
	public Text totalScorefail;
	private GameObject player;
	public GameObject SceneCam;
	private int setTexture;
	public GameObject Map;
	
	private Color col;


	[HideInInspector]
	public static bool find;
	[HideInInspector]
	public static int restart;
	[HideInInspector]
	public static bool leaf;
	/// <summary>
	/// Set to the first instance whose Start runs; any later instance leaves Start early.
	/// </summary>
	[HideInInspector]
	public static gameplay ins;
	private float sec;
	/// <summary>
	/// Replaced in Start by the saved "CurrentLevel" value. With nothing saved, GetInt gives 0,
	/// which matches no level block, so no enemies are enabled, EnemyLeft stays 0 and the win
	/// coroutine starts on the first frame.
	/// </summary>
	private int Currentlevel=1;
	[HideInInspector]
	public bool completed=false;
	private bool skybox= true;
	private GameObject mainModel;
	private float dist;
	private bl_MiniMap minimap;



	void Start () {

		allAds.chartboostAdsInter ();
		cfpp.SetActive (true);
		Map.SetActive (true);
	
		player = GameObject.FindGameObjectWithTag ("Player");
		if (player != null) {
			player.GetComponent<HealthBarC> ().enabled =true;
		}

		col = new Color ();
		// When an instance is already registered, this one returns here, before the time scale,
		// flags, enemies and panels below are reset.
		if (ins == null) {
				ins = this;
		} else {
				return;
		}

		
		Time.timeScale=1;
		find = false;
		leaf = false;
			
		// Every enemy starts inactive; Update then enables just the entries listed for the current
		// level.
		for (int bikes=0; bikes<Enemy.Length; bikes++) {
			Enemy[bikes].SetActive(false);
		}

		TotalScore = PlayerPrefs.GetInt("Totalscore");
		totalScoreScene.text = TotalScore.ToString ();
		setTexture = PlayerPrefs.GetInt("setTexture");

		Success.SetActive(false);
		pause.SetActive(false);
		fail.SetActive(false);
		AllCanvases.SetActive (true);
		Currentlevel =PlayerPrefs.GetInt ("CurrentLevel");
	}
		

	/// <summary>
	/// i records that the level's enemies were enabled and j that the win coroutine was started;
	/// CompleteMission resets both to 0.
	/// </summary>
	private int i=0; 
	private int j=0; 
	private int m = 0;
	private int sky = 0;

	private int lvlScore=0;
	private int time=0;


	void Update () {

		// Looked up every frame; while a player exists and the minimap object is active, the
		// minimap is pointed at the player's transform.
		player = GameObject.FindGameObjectWithTag ("Player");
		if (player != null) {
			minimap = (bl_MiniMap)FindObjectOfType (typeof(bl_MiniMap));
			if (minimap.gameObject.activeSelf) {
				minimap.Target = player.transform;
			}
		}
		EnemyLefttext.text = EnemyLeft.ToString ();
		setTexture = PlayerPrefs.GetInt("setTexture");
		
		// Each block below runs once, guarded by i. It sets EnemyLeft and enables the Enemy
		// entries at the listed indices. For example, level 3 enables entries 2, 3 and 4 and needs
		// 3 kills. Indices reach 11, so Enemy needs at least 12 entries, and levels above 20 match
		// no block.
		if (Currentlevel == 1 && i == 0) {
			EnemyLeft=1;
			int []E= {0};
			for (int ii=0; ii<E.Length; ii++) {
				Enemy[E[ii]].SetActive(true);
			}
			i=1;
		}
		
		if (Currentlevel == 2 && i == 0) {
			EnemyLeft=2;
			int []E= {1,2};
			for (int ii=0; ii<E.Length; ii++) {
				Enemy[E[ii]].SetActive(true);
			}
			i=1;
		}
		if (Currentlevel == 3 && i == 0) {
			EnemyLeft=3;
			int []E= {2,3,4};
			for (int ii=0; ii<E.Length; ii++) {
				Enemy[E[ii]].SetActive(true);
			}
			i=1;
		}
		
		if (Currentlevel == 4 && i == 0) {
			EnemyLeft=3;
			int []E= {3,4,5};
			for (int ii=0; ii<E.Length; ii++) {
				Enemy[E[ii]].SetActive(true);
			}
			i=1;
		}
		if (Currentlevel == 5 && i == 0) {
			EnemyLeft=4;
			int []E= {4,5,6,7};
			for (int ii=0; ii<E.Length; ii++) {
				Enemy[E[ii]].SetActive(true);
			}
			i=1;
		}
		if (Currentlevel == 6 && i == 0) {
			EnemyLeft=4;
			int []E= {5,6,7,8};
			for (int ii=0; ii<E.Length; ii++) {
				Enemy[E[ii]].SetActive(true);
			}
			i=1;
		}
		if (Currentlevel == 7 && i == 0) {
			EnemyLeft=4;
			int []E= {6,7,2,3};
			for (int ii=0; ii<E.Length; ii++) {
				Enemy[E[ii]].SetActive(true);
			}
			i=1;
		}
		if (Currentlevel == 8 && i == 0) {
			EnemyLeft=4;
			int []E= {7,8,9,10};
			for (int ii=0; ii<E.Length; ii++) {
				Enemy[E[ii]].SetActive(true);
			}
			i=1;
		}
		
		if (Currentlevel == 9 && i == 0) {
			EnemyLeft=5;
			int []E= {7,8,9,10,11};
			for (int ii=0; ii<E.Length; ii++) {
				Enemy[E[ii]].SetActive(true);
			}
			i=1;
		}
		if (Currentlevel == 10 && i == 0) {
			EnemyLeft=5;
			int []E= {7,8,9,10,11};
			for (int ii=0; ii<E.Length; ii++) {
				Enemy[E[ii]].SetActive(true);
			}
			i=1;
		}
		if (Currentlevel == 11 && i == 0) {
			EnemyLeft=7;
			int []E= {7,8,9,10,11,1,2};
			for (int ii=0; ii<E.Length; ii++) {
				Enemy[E[ii]].SetActive(true);
			}
			i=1;
		}
		if (Currentlevel == 12 && i == 0) {
			EnemyLeft=7;
			int []E= {7,8,9,10,11,1,2};
			for (int ii=0; ii<E.Length; ii++) {
				Enemy[E[ii]].SetActive(true);
			}
			i=1;
		}
		if (Currentlevel == 13 && i == 0) {
			EnemyLeft=7;
			int []E= {3,5,7,9,11,1,2};
			for (int ii=0; ii<E.Length; ii++) {
				Enemy[E[ii]].SetActive(true);
			}
			i=1;
		}
		if (Currentlevel == 14 && i == 0) {
			EnemyLeft=7;
			int []E= {6,5,8,9,11,4,2};
			for (int ii=0; ii<E.Length; ii++) {
				Enemy[E[ii]].SetActive(true);
			}
			i=1;
		}
		if (Currentlevel == 15 && i == 0) {
			EnemyLeft=7;
			int []E= {6,5,8,9,11,4,2};
			for (int ii=0; ii<E.Length; ii++) {
				Enemy[E[ii]].SetActive(true);
			}
			i=1;
		}
		if (Currentlevel == 16 && i == 0) {
			EnemyLeft=7;
			int []E= {6,5,8,9,11,1,7};
			for (int ii=0; ii<E.Length; ii++) {
				Enemy[E[ii]].SetActive(true);
			}
			i=1;
		}
		if (Currentlevel == 17 && i == 0) {
			EnemyLeft=7;
			int []E= {10,3,4,9,11,1,7};
			for (int ii=0; ii<E.Length; ii++) {
				Enemy[E[ii]].SetActive(true);
			}
			i=1;
		}
		if (Currentlevel == 18 && i == 0) {
			EnemyLeft=7;
			int []E= {10,3,4,9,11,1,7};
			for (int ii=0; ii<E.Length; ii++) {
				Enemy[E[ii]].SetActive(true);
			}
			i=1;
		}
		if (Currentlevel == 19 && i == 0) {
			EnemyLeft=7;
			int []E= {10,3,4,9,11,1,7};
			for (int ii=0; ii<E.Length; ii++) {
				Enemy[E[ii]].SetActive(true);
			}
			i=1;
		}
		if (Currentlevel == 20 && i == 0) {
			EnemyLeft=7;
			int []E= {10,3,4,9,11,1,7};
			for (int ii=0; ii<E.Length; ii++) {
				Enemy[E[ii]].SetActive(true);
			}
			i=1;
		}

		// Isdead counts the enemy deaths not yet taken. Each one is a kill, and 300 points
		// are added to the saved "Totalscore", so kills in the same frame all count.
		while(Isdead > 0){
			EnemyLeft--;
			// lvlScore holds this level's kill points for the win and fail panels, while the saved
			// total keeps the running score across levels.
			lvlScore+=300;
			int score =PlayerPrefs.GetInt("Totalscore");
			PlayerPrefs.SetInt("Totalscore",score+300);
			TotalScore = PlayerPrefs.GetInt("Totalscore");
			totalScoreScene.text = TotalScore.ToString ();
				totalScoreSucces.text=lvlScore.ToString();
			Isdead--;
		}
		
		// j stops the win coroutine from starting again on later frames while EnemyLeft stays 0.
		if (EnemyLeft == 0 && j == 0) {
			StartCoroutine ("successwait");
			j = 1;
		}
		
		if (playerdead) {
			totalScorefail.text=lvlScore.ToString();
			StartCoroutine ("failwind");
			playerdead = false;  
		}
		
	}

	/// <summary>
	/// Calls MarklevelComplted, which records the level and loads LevelSelection, then requests
	/// scene index 2 as well. The counters are reset so that this instance starts the next level
	/// from its first step.
	/// </summary>
	public void CompleteMission(){
		allAds.unityAdsWLeadbolt ();
		Time.timeScale = 1;
		completed=true;
		MarklevelComplted ();
		Currentlevel=Currentlevel+1;
		find =false;
		i=0;
		j=0;
		m = 0;
		Application.LoadLevel(2);
	}

	/// <summary>
	/// Waits 3 seconds of scaled time. It then adds 300 under the "TotalScore" key, shows the win
	/// panel and hides the controls, camera object, minimap and canvases.
	/// </summary>
	IEnumerator successwait(){
	
		yield return new WaitForSeconds(3f);
		
		TotalScore = PlayerPrefs.GetInt("TotalScore");
		PlayerPrefs.SetInt("TotalScore",TotalScore+300);
		TotalScore = PlayerPrefs.GetInt("TotalScore");
		
		Success.SetActive(true);
		cfpp.SetActive (false);
		Map.SetActive (false);
		BikeControl.SetActive (false);
		AllCanvases.SetActive (false);
		
		if(player!=null){
			player.GetComponent<HealthBarC>().enabled =false;
		}

		// Freezes the game; physics and scaled-time waits stop until something sets the scale back
		// to 1, as Start and Resume do.
		Time.timeScale=0;
		
	}
	/// <summary>
	/// Waits 2 seconds, then shows the fail panel and hides the play controls. Unlike the win path,
	/// it leaves Time.timeScale unchanged.
	/// </summary>
	public IEnumerator failwind(){
		yield return new WaitForSeconds(2f);
		fail.SetActive(true);
		BikeControl.SetActive (false);
		cfpp.SetActive (false);
		Map.SetActive (false);
		AllCanvases.SetActive (false);
		
		if(player!=null){
			player.GetComponent<HealthBarC>().enabled =false;
		}

	}
	

	public void rateWindow(){
		Application.OpenURL ("market://details?id="+allAds.PACKAGE_NAME);
	}
	public void FuriousSnake(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.solnovik.furious.tiger");
	}
	public void FuriousBear(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.solnovik.bear.furious");
	}
	public void Furiousdragon(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.solnovik.wolf.furious");
	}
	

	/// <summary>
	/// Despite the name, this pauses. It shows the pause panel, hides the controls, minimap and
	/// canvases, disables the health bar and sets the time scale to 0. Resume undoes each of these
	/// steps.
	/// </summary>
	public void exit(){
		TotalScore = PlayerPrefs.GetInt("Totalscore");
		pause.SetActive (true);
		cfpp.SetActive (false);
		AllCanvases.SetActive (false);


		BikeControl.SetActive (false);
		if(player!=null){
			player.GetComponent<HealthBarC>().enabled =false;
		}


		Map.SetActive (false);
		AllCanvases.SetActive (false);
		Time.timeScale=0;

	}
	public void Resume(){
		Time.timeScale = 1;
		pause.SetActive (false);
		cfpp.SetActive (true);
		AllCanvases.SetActive (true);

		BikeControl.SetActive (true);
		if(player!=null){
			player.GetComponent<HealthBarC>().enabled =true;
		}
		
		Map.SetActive (true);
		AllCanvases.SetActive (true);
		
	}
	
	/// <summary>
	/// Saves a Restart flag of 1 and reloads the scene at its loaded index; after the reload a new
	/// instance runs Start again.
	/// </summary>
	public void Restart()
	{
		allAds.adMobIntWithUnity ();
		
		Currentlevel = PlayerPrefs.GetInt ("Level");
		PlayerPrefs.SetInt("Restart",1);
		Application.LoadLevel(Application.loadedLevel);
		fail.SetActive (false);
		
	}


	/// <summary>
	/// Reports the level to LevelManger with the value 3, then loads the LevelSelection scene.
	/// </summary>
	void MarklevelComplted(){
		LevelManger.ins.LevelCompleted (3);
		Application.LoadLevel ("LevelSelection");
	}

	public void mainmenu(){
		Application.LoadLevel (0);

	}
	public void ifVideoWatched(){
		PlayerPrefs.SetInt ("AttackCount", 2);
	}
	public void ifVideoNotWatched(){
		
	}

}
