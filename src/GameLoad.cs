using UnityEngine;

/// <summary>
/// Loading screen of the battle scene; MidLoading hands it the progress and tip.
/// </summary>
public class GameLoad : MonoBehaviour
{
	public static int curprogress;
	public static int tipsindex;
}
