using UnityEngine;
using Xunit;

// The scripts share static state, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts with the last scene ended, no scene asked for and PlayerPrefs cleared.
/// </summary>
public abstract class SceneTest {

	protected SceneTest () {
		Engine.EndScene ();
		Application.requestedLevel = null;
		PlayerPrefs.DeleteAll ();
	}

	protected static void Play (float seconds) {
		for (int f = 0; f < System.Math.Round (seconds / Scenes.frame); f++) {
			Engine.Frame (Scenes.frame);
		}
	}

	protected static T Find<T> () where T : Object {
		return (T)Object.FindObjectOfType (typeof (T));
	}
}
