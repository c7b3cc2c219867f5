// Stand-in for NGUI's InvBaseItem: the inventory item type of NGUI's examples; the game uses only its Slot enum (the body point where an InvAttachmentPoint holds an item).
using System;

[Serializable]
public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Shoulders, Bracers, Boots, Trinket }
}
