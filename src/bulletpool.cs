using UnityEngine;

/// <summary>
/// 子弹池 of machine-gun rounds.
/// </summary>
public class bulletpool : MonoBehaviour
{
	public static bulletpool instance;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public bulletmove GetplayerBullet()
	{
		return null;
	}

	public bulletmove GetBullet()
	{
		return null;
	}
}
