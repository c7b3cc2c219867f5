/// <summary>
/// A row of the deathmatch table; planeindex -1 is the player.
/// </summary>
public class planefightinfo
{
	public int planeindex;
	public FightInfo selfinfo;
}
