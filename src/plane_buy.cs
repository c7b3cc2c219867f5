/*
 * Serializable record holding one plane's id, name, stats and unlock fields.
 */
using System;
using UnityEngine;

[Serializable]
public class plane_buy
{
	public int id;

	public string name;

	public int level;

	public int hp;

	public int unlocklevel;

	public int unlocktype;

	public int unlocknum;

	public int weapons;

	public float star;
}
