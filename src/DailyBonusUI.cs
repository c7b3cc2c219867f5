using UnityEngine;

/// <summary>
/// 每日登录奖励 (daily bonus) screen.
/// </summary>
public class DailyBonusUI : MonoBehaviour
{
	public void enable()
	{
	}

	public void disable()
	{
	}
}
