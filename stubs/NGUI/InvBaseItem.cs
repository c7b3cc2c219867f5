// Stand-in for NGUI's example InvBaseItem: an inventory item kind; the game uses only its Slot enum (where an InvAttachmentPoint holds an item).
using System;

[Serializable]
public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Shoulders, Bracers, Boots, Trinket }
}
