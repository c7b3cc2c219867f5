/// <summary>
/// 挑战记录: tries left and when they were counted.
/// </summary>
[System.Serializable]
public struct DateSave_Challenge
{
	public int challengenum;
	public string challengetime;
}
