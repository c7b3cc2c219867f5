using UnityEngine;

/// <summary>
/// One big level (six levels) of the level list.
/// </summary>
public class biglevel : MonoBehaviour
{
	public void enable()
	{
	}

	public void disable()
	{
	}
}
