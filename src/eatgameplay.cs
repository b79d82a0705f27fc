using UnityEngine;

/// <summary>
/// Holds the static popshow flag. Other scripts raise it, as they raise gameplay's flags, to ask
/// RespawnMonsterC for one experience popup; RespawnMonsterC clears it.
/// </summary>
public class eatgameplay : MonoBehaviour {

	[HideInInspector]
	public static bool popshow;
}
