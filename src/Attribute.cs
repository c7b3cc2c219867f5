/*
 * Serializable data holders: a per-ID unit record with max speed, machine gun and missile values,
 * and health and defense values.
 */
using System;

[Serializable]
public class weapon_att{
	public int machgun, machgun_pen;
	public int missile, missile_pen;
	public bool havemiss;
}

[Serializable]
public class heal_att{
	public int maxhp;
	public int def;
}

[Serializable]
public class Attribute
	{
		public int ID;
		public int maxspeed;
		public weapon_att curweapon;
		public heal_att curhealatt;
}
