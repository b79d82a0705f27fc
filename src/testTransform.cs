/*
 * Runs a timed swap when an Enemy enters this trigger: the robot and bike animators play their
 * clips, this BoxCollider is turned off, and Transformer's AIsetC and PatrollingAiC are paused.
 * bikeFalse then shows robotMESH after 0.5 s, hides the bike at 3.5 s, re-enables both AI
 * components at 4.5 s and sets AIsetC.freeze at 6.5 s.
 */
using System.Collections;
using UnityEngine;

public class testTransform : MonoBehaviour {
    public Animator robot;
    public GameObject robotMESH;
    public Animator bike;
    public GameObject Transformer;
    int i=0;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

   void OnTriggerEnter(Collider col) {
        if (col.gameObject.tag == "Enemy") {
            // i limits the sound to the first Enemy entry.
            if (i == 0) {
                GetComponent<AudioSource>().Play();
                i = 1;
            }
            robot.gameObject.SetActive(true);
            robotMESH.gameObject.SetActive(false);
            robot.GetComponent<Animator>().Play("reverse");
            bike.GetComponent<Animator>().Play("robot");
            StartCoroutine(bikeFalse());
            gameObject.GetComponent<BoxCollider>().enabled = false;
            Transformer.GetComponent<AIsetC>().enabled = false;
            Transformer.GetComponent<PatrollingAiC>().enabled = false;
        }
    }
    IEnumerator bikeFalse() {
        yield return new WaitForSeconds(0.5f);
        robotMESH.gameObject.SetActive(true);
        yield return new WaitForSeconds(3f);
        bike.gameObject.SetActive(false);
        yield return new WaitForSeconds(1);
        Transformer.GetComponent<AIsetC>().enabled = true;
        Transformer.GetComponent<PatrollingAiC>().enabled = true;
        yield return new WaitForSeconds(2f);
        Transformer.GetComponent<AIsetC>().freeze = true;
    }
}
