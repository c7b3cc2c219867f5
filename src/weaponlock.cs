/// <summary>
/// 武器解锁信息: lock state (0 unlocked) and upgrade level.
/// </summary>
[System.Serializable]
public struct weaponlock
{
	public int islock;
	public int curlv;
}
