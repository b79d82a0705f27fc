/*
 * Swaps the player between a robot form and a bike form. Each public transform method hides its
 * own button, copies the pose of the active rig onto the other, switches to the shared transition
 * camera cam[0] and starts both animations. A coroutine then finishes the swap on timers. The
 * public static shape flag holds the current form, true for bike. Controls[0] belongs to the robot
 * form and Controls[1] to the bike form.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class transformer : MonoBehaviour {
	
	public Animator robot;
    public Renderer robotMESH;
    public Animator bike;
    public GameObject[] cam;
    public GameObject bikesControlwali;
    public GameObject[] Controls;
    public GameObject Transformer;
    public GameObject Robotbtn;
    public GameObject bikeBtn;
    private bool tranform;
	private int i;
    public static bool shape = false;
	// Use this for initialization
	void Start () {
	
		// The scene starts in robot form, so the animated bike is hidden and only the bike button
		// is offered.
		bike.gameObject.SetActive(false);
        bikeBtn.SetActive(true);
        Robotbtn.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {

	}
    public void transformBike()
    {
        bikeBtn.SetActive(false);
        tranform = !tranform;
		// i keeps the sound from replaying until the coroutine sets it back to 0 at the end of the
		// swap.
		if(i ==0)
		{
			GetComponent<AudioSource>().Play();
			i =1;
		}
        shape = true;
        Controls[0].SetActive(false);
        // Puts the bike rig where the robot rig stands, so the swap happens in place.
        bikesControlwali.transform.localPosition = Transformer.transform.localPosition;  
        bikesControlwali.transform.localRotation = Transformer.transform.localRotation;
        cam[0].SetActive(true);
        cam[1].SetActive(false);
        cam[2].SetActive(false);
        bike.gameObject.SetActive(true);
        robot.GetComponent<Animator>().Play("revive");
        bike.GetComponent<Animator>().Play("Bike");
        StartCoroutine(robotFalse());


        
    }

    public void transformRobot()
    {
		if(i ==0)
		{
		GetComponent<AudioSource>().Play();
		i =1;
		}
        Robotbtn.SetActive(false);
        tranform = !tranform;

        shape = false;
        Controls[1].SetActive(false);
        Transformer.transform.localPosition = bikesControlwali.transform.localPosition;
        Transformer.transform.localRotation=bikesControlwali.transform.localRotation; 
        bikesControlwali.SetActive(false);
  
        bike.gameObject.SetActive(true);
       Transformer.SetActive(true);

        cam[0].SetActive(true);
        cam[1].SetActive(false);
        cam[2].SetActive(false);
        
      robot.gameObject.SetActive(true);
      // The robot mesh stays hidden until bikeFalse shows it 0.5 seconds into the reverse
      // animation.
      robotMESH.gameObject.SetActive(false);
        robot.GetComponent<Animator>().Play("reverse");
        bike.GetComponent<Animator>().Play("robot");
        StartCoroutine(bikeFalse());
            
       
    }


    IEnumerator robotFalse()
    {
        // The robot is hidden 2.5 s after the animations start. After 1 s more, cam[2], the bike
        // controls and the robot button take over.
        yield return new WaitForSeconds(2.5f);
        robot.gameObject.SetActive(false);
        yield return new WaitForSeconds(1f);
        cam[0].SetActive(false);
        cam[2].SetActive(true);
        Controls[1].SetActive(true);
        tranform = true;
        bikesControlwali.SetActive(true);
        bike.gameObject.SetActive(false);
        Transformer.SetActive(false);
        Robotbtn.SetActive(true);
		i =0 ;
    }

    IEnumerator bikeFalse()
    {
        yield return new WaitForSeconds(0.5f);
        robotMESH.gameObject.SetActive(true);
        // With the waits of 0.5, 3 and 1 seconds, the bike button returns 4.5 s after the swap
        // starts.
        yield return new WaitForSeconds(3f);
        bike.gameObject.SetActive(false);
       cam[0].SetActive(false);
        cam[1].SetActive(true);
       Controls[0].SetActive(true);
        yield return new WaitForSeconds(1f);
        tranform = false;
        bikeBtn.SetActive(true);
		i =0;
    }
}
