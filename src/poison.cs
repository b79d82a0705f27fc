/*
 * Handles the player touching this trigger: the player is hidden, a death body is spawned in its
 * place, and the fail object replaces map, cfpp and score.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;

public class poison : MonoBehaviour {

    int setTexture;
    public Transform[] deathBody;
    public GameObject Player;
    public GameObject gamePlay;
    public GameObject fail;
    public GameObject map;
    public GameObject cfpp;
    public GameObject score;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider col) {
        if (col.gameObject.tag == "Player") {
            print("dead1");
            setTexture = PlayerPrefs.GetInt("setTexture");
            Player.SetActive(false);
            // The saved setTexture index picks the body; if the key was never saved, GetInt
            // returns 0, so the first entry is used.
            Instantiate(deathBody[setTexture],Player.transform.position,Player.transform.rotation);
            fail.SetActive(true);
            map.SetActive(false);
            cfpp.SetActive(false);
            score.SetActive(false);
        }
    }
}
