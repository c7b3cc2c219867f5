using UnityEngine;

/// <summary>
/// One challenge card of the challenge screen.
/// </summary>
public class Challenge_item : MonoBehaviour
{
	/// <summary>
	/// Shows the card; true when it has a hint to show.
	/// </summary>
	public bool enable()
	{
		return false;
	}
}
