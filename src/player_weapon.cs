/// <summary>
/// 玩家武器: damage, penetration, magazine and refill time (seconds for a full magazine) of each weapon.
/// </summary>
[System.Serializable]
public class player_weapon
{
	public int machgun;
	public int machgun_pen;
	public int machgun_max;
	public float machgun_fill_time;
	public int missile;		//单导弹
	public int missile_pen;
	public int missile_max;
	public float missile_fill_time;
	public int missile_duo;	//多联装导弹
	public int missile_duo_pen;
	public int missile_duo_max;
	public float missile_duo_fill_time;
	public int youdaodan;	//诱导弹数量
}
