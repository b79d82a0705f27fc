/*
 * Drives the main menu. Start hides the quit and rate panels. The button handlers lead from the
 * exit button to the rate prompt and then to the quit prompt, and the menu buttons are disabled
 * while a prompt is up. NoPress or ok enables them again. Update only steps a timer counter, and
 * sound is muted or restored globally through AudioListener.volume.
 */
using UnityEngine;
using UnityEngine.UI;

public class guimenu : MonoBehaviour {
	public GameObject Mainmenu;
	
	public GameObject quitMenu;
	public Button play;
	public Button more;
	public Button rate;
	public Button volumeBtn;
	
	public Button exit;
	public GameObject rateUs;
	
	
	public float myTimer = 200;
	private float sec;
	public GameObject btn1;

	private Color col;
	private int i=0;
	private int j=0;
	private int sky = 0;
	
	private bool skybox= true;
	void Start () {
		Time.timeScale =1;

		play = play.GetComponent<Button>();
		more = more.GetComponent<Button>();
		rate = rate.GetComponent<Button>();
		
		exit = exit.GetComponent<Button>();
		quitMenu.SetActive(false);
		rateUs.SetActive(false);
		volumeBtn = volumeBtn.GetComponent<Button>();
		
	}
	
	public void PlayGame(){
		allAds.unityAds ();
		Application.LoadLevel ("LevelSelection");
	}
	
	
	

	
	/// <summary>
	/// i cycles 1, 2, 3, 0, stepping once for each even whole second of myTimer; j keeps it from
	/// stepping more than once within that second.
	/// </summary>
	void Update () {
		sec += Time.deltaTime;
		int myIntervalSeconds = Mathf.FloorToInt (sec);
		
		if (myIntervalSeconds == 8) {
			
		}
		
		myTimer = myTimer + Time.deltaTime;
		int seconds= Mathf.FloorToInt(myTimer);
		
		
		if(seconds%2==0){
			if(j==0){
				i++;
				j=1;
			}
			if(i==4){
				i=0;
			}
		}
		
		if(seconds%2!=0){
			j=0;
		}
	}
		
		
	/// <summary>
	/// Any volume above 0 counts as on. The handler switches between mute and full volume and loads
	/// the "off" or "on" sprite from Resources for the button.
	/// </summary>
	public void triggerAudio(){
		if (AudioListener.volume > 0) {
			AudioListener.volume = 0;
			volumeBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("off");
		} else {
			AudioListener.volume = 1;
			volumeBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("on");

		}
	}
	
	/// <summary>
	/// First step of quitting: hides the main menu, shows the rate prompt and disables the menu
	/// buttons. noRate or rateNow then lead to the quit prompt.
	/// </summary>
	public void ExitGame(){
		Mainmenu.SetActive (false);
		rateUs.SetActive (true);
		play.enabled =false;
		rate.enabled =false;
		more.enabled =false;
		exit.enabled =false;
		volumeBtn.enabled =false;
	}
	
	public void NoPress(){
		quitMenu.SetActive (false);
		Mainmenu.SetActive (true);
		play.enabled =true;
		rate.enabled =true;
		more.enabled =true;
		volumeBtn.enabled =true;
		exit.enabled =true;
	}
	
	public void YesPress(){
		Application.Quit();
	}
	
	public void rateWindow(){
		Application.OpenURL ("market://details?id="+allAds.PACKAGE_NAME);
	}
	
	public void moreApps(){
		Application.OpenURL (allAds.MORE_APPS_URL);
	}
	public void noRate(){
		Mainmenu.SetActive (false);
		
		rateUs.SetActive (false);
		quitMenu.SetActive(true);
	}
	public void rateNow(){
		
		rateUs.SetActive (false);
		quitMenu.SetActive(true);
	}
	
	public void ok(){
		play.enabled =true;
		rate.enabled =true;
		more.enabled =true;
		volumeBtn.enabled =true;
		exit.enabled =true;
	}

}
