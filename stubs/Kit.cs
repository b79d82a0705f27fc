// Stand-ins for third-party assets that can't be had here: the minimap asset (bl_MiniMap), the RPG
// kit's HealthBarC, AIsetC, PatrollingAiC and DamagePopupC, and the Inspector's SeparatorAttribute.
// Only the members that src/ uses; none of them does anything.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour { public Transform Target; }
public class HealthBarC : MonoBehaviour { }
public class AIsetC : MonoBehaviour { public bool freeze; }
public class PatrollingAiC : MonoBehaviour { }
public class DamagePopupC : MonoBehaviour { public string damage; }

/// <summary>
/// Draws a titled separator in the Inspector; nothing here.
/// </summary>
public class SeparatorAttribute : System.Attribute
{
	public SeparatorAttribute (string title) { }
}
