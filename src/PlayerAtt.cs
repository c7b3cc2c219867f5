/// <summary>
/// The player's chosen plane and what it carries into battle.
/// </summary>
[System.Serializable]
public class PlayerAtt
{
	public int planeindex;
	public player_weapon curweapon = new player_weapon();
	public heal_att curheal = new heal_att();
}
