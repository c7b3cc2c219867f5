using UnityEngine;

/// <summary>
/// 获取奖励 screen.
/// </summary>
public class GetRewards : MonoBehaviour
{
	public void enable(int id, bool isone)
	{
	}
}
