using UnityEngine;

/// <summary>
/// Set while the player's plane touches the ground.
/// </summary>
public class groundtrigger : MonoBehaviour
{
	public static bool triggered;
}
