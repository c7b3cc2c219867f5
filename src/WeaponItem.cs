using UnityEngine;

/// <summary>
/// Item list of one weapon tab on the upgrade screen.
/// </summary>
public class WeaponItem : MonoBehaviour
{
	public UIEventListener upgradebtn;

	public void enable(int planeindex)
	{
	}

	public void resetScroll()
	{
	}
}
