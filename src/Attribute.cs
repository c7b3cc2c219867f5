using System;

public enum weapon_att{
	gun,
	missle,
	none
}

public enum heal_att{
	none,
	full
}

/// <summary>
/// Serializable lets Unity store and show these fields inside other serialized objects.
/// </summary>
[Serializable]
public class Attribute
	{
		public int ID;
		public int maxspeed;
		public weapon_att curweapon;
		public heal_att curhealatt;
}
