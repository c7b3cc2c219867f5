using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 子弹池 of machine-gun rounds: idle rounds are handed out again, new ones are made from
/// originalbullet when none is idle.
/// </summary>
public class bulletpool : MonoBehaviour
{
	public static bulletpool instance;

	public bulletmove originalbullet;
	public List<bulletmove> disablelist;
	bulletmove tempbullet;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	//玩家的子弹
	public bulletmove GetplayerBullet()
	{
		return GetBullet();
	}

	//友军和敌人的子弹
	public bulletmove GetBullet()
	{
		if (disablelist.Count > 0)
		{
			tempbullet = disablelist[0];
			disablelist.RemoveAt(0);
			return tempbullet;
		}
		tempbullet = (Instantiate(originalbullet.gameObject) as GameObject).GetComponent<bulletmove>();
		tempbullet.transform.parent = transform;
		return tempbullet;
	}

	public void RecycleBullet(bulletmove b)
	{
		UnityVersionUtil.SetActiveRecursive(b.gameObject, false);
		disablelist.Add(b);
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}
}
