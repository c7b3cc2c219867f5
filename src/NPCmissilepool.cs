using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 导弹池 of the NPCs' missiles, the twin of missilepool; new missiles are made from
/// originalmissile when none is idle.
/// </summary>
public class NPCmissilepool : MonoBehaviour
{
	public static NPCmissilepool instance;

	public List<missilemove> disablelist;
	public missilemove originalmissile;
	missilemove tempmissile;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public missilemove GetMissile()
	{
		if (disablelist.Count > 0)
		{
			tempmissile = disablelist[0];
			disablelist.RemoveAt(0);
			return tempmissile;
		}
		tempmissile = (Instantiate(originalmissile.gameObject) as GameObject).GetComponent<missilemove>();
		tempmissile.transform.parent = transform;
		return tempmissile;
	}

	public void RecycleMissile(missilemove mis)
	{
		UnityVersionUtil.SetActiveRecursive(mis.gameObject, false);
		disablelist.Add(mis);
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}
}
