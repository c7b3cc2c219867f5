using UnityEngine;

/// <summary>
/// 成就 (achievements) tab of the reward screen.
/// </summary>
public class AchievementUI : MonoBehaviour
{
	public void enable()
	{
	}

	/// <summary>
	/// True when something can be claimed.
	/// </summary>
	public bool hintenable()
	{
		return false;
	}
}
