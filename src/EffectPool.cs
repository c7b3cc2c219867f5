using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 特效池: explosions, smoke and flares. originaleffect holds one prefab per EFFECTTYPE, in the
/// enum's order; handed-out effects come back inactive under the pool.
/// </summary>
public class EffectPool : MonoBehaviour
{
	public static EffectPool instance;

	public Effectobj[] originaleffect;
	public List<Effectobj> disablelist;
	Effectobj tempeffect;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	//取出的特效是关着的, 由调用者打开
	public Effectobj GetEffectObj(EFFECTTYPE type)
	{
		for (int i = 0; i < disablelist.Count; i++)
		{
			if (disablelist[i].effecttype == type)
			{
				tempeffect = disablelist[i];
				disablelist.RemoveAt(i);
				return tempeffect;
			}
		}
		tempeffect = (Instantiate(originaleffect[(int)type].gameObject) as GameObject).GetComponent<Effectobj>();
		tempeffect.transform.parent = transform;
		return tempeffect;
	}

	public void RecycleEffect(EFFECTTYPE type, Effectobj obj)
	{
		obj.transform.parent = transform;
		UnityVersionUtil.SetActiveRecursive(obj.gameObject, false);
		disablelist.Add(obj);
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}
}
