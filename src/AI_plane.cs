using UnityEngine;

/// <summary>
/// 敌机 AI.
/// </summary>
public class AI_plane : AIController
{
	//从舰上起飞
	public void take_off(Vector3 startpos, Vector3 endpos)
	{
	}
}
