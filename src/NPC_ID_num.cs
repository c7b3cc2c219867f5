using System.Collections.Generic;

/// <summary>
/// A group of units: NPC (or building) ID, how many, and where they start.
/// </summary>
[System.Serializable]
public class NPC_ID_num
{
	public int ID;
	public int num;
	public List<PosRot> pos_rot = new List<PosRot>();
}
