/// <summary>
/// 飞机存储信息: lock state (0 unlocked) and the fitted weapon of each slot (-1 none).
/// </summary>
[System.Serializable]
public struct DataSave_Plane
{
	public int islock;
	public int armourtype;
	public int guntype;
	public int longtype;
	public int multipletype;
	public int misstype;
}
