using UnityEngine;

/// <summary>
/// 每日任务 (daily tasks) tab of the reward screen.
/// </summary>
public class DailyUI : MonoBehaviour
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
