/*
 * Gives a typewriter effect to the text for the current level. The first Update reads
 * "CurrentLevel", takes the text of textComp at that level minus one, clears it, then adds one
 * character back per step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using System.Collections.Generic;
public class textshow : MonoBehaviour
{
	private string message;
	public Text[] textComp;
	public float letterPause = 0.2f;
	private int Currentlevel;
	private int i;
	// Use this for initialization
	void Start()
	{
		print (Currentlevel);

		    i = 0;
			     
	}

	IEnumerator TypeText()
	{
		foreach (char letter in message.ToCharArray()) 
		{
			textComp  [Currentlevel - 1].text += letter;
			// Each character waits one frame and then letterPause seconds.
			yield return 0;
			yield return new WaitForSeconds (letterPause);
		}
	}

	// Update is called once per frame
	void Update()
	{   Currentlevel = PlayerPrefs.GetInt ("CurrentLevel");

		// The i flag makes the capture and coroutine start run once; later frames only re-read the
		// level.
		if (i == 0) {
		message = textComp [Currentlevel - 1].text;
		textComp  [Currentlevel - 1].text = string.Empty;			
		StartCoroutine (TypeText ());
			i = 1;
		}
	}

}
