/// <summary>
/// NPC table row: its ID and the Attribute it uses.
/// </summary>
[System.Serializable]
public class NpcData
{
	public int ID;
	public int attribute_id;
}
