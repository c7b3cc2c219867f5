/// <summary>
/// Kills and deaths of one fighter in a battle.
/// </summary>
[System.Serializable]
public class FightInfo
{
	public int killnum_plane;
	public int killnum_ship;
	public int killnum_build;
	public int diednum;
}
