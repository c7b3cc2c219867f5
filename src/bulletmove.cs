using UnityEngine;

/// <summary>
/// 机炮子弹 flight and hit.
/// </summary>
public class bulletmove : BulletController
{
	public void shot(int buldam, int penetraVal, int parentnum, bool isfriend = false)
	{
	}
}
