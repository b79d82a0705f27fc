using UnityEngine;

/// <summary>
/// Controller of the "LevelSelection" scene. Its level buttons call PlayLevel, and gameplay reports
/// a win through ins.LevelCompleted.
/// </summary>
public class LevelManger : MonoBehaviour {

	[HideInInspector]
	public static LevelManger ins;

	void Start () {
		ins = this;
	}

	/// <summary>
	/// Saves the chosen level as "CurrentLevel" and opens the level scene, build index 2.
	/// </summary>
	public void PlayLevel (int level) {
		PlayerPrefs.SetInt ("CurrentLevel", level);
		Application.LoadLevel (2);
	}

	/// <summary>
	/// Keeps the stars won for the level that "CurrentLevel" names, then moves "CurrentLevel" on to
	/// the next level, not past level 20.
	/// </summary>
	public void LevelCompleted (int stars) {
		int level = PlayerPrefs.GetInt ("CurrentLevel");
		PlayerPrefs.SetInt ("Stars" + level, stars);
		PlayerPrefs.SetInt ("CurrentLevel", level < 20 ? level + 1 : 20);
	}
}
