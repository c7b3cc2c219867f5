/// <summary>
/// Row of a weapon table in MenuDataController: the plane level needed to fit it and what it gives in battle.
/// </summary>
[System.Serializable]
public class weapon_buy
{
	public int planelevel;
	public int value;		//伤害, 护甲或诱导弹数量
	public int pen;			//穿透
	public int max;			//弹夹
	public float filltime;	//装满弹夹的秒数
	public int lvadd;		//每升一级value增加
	public string name;
	public int unlocktype;	//0钻石 1金币
	public int unlocknum;
	public int upgradenum;	//升一级的金币, 乘以下一级
	public int maxlv;
}
