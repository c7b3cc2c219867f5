using UnityEngine;

/// <summary>
/// Loading screen of the menu scene; MidLoading hands it the progress and tip.
/// </summary>
public class MenuLoad : MonoBehaviour
{
	public static int curprogress;
	public static int tipsindex;

	public void enable()
	{
	}
}
