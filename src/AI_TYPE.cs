/// <summary>
/// Kind of an enemy or friendly unit; picks its effects, sounds, HUD marks and kill counter.
/// </summary>
public enum AI_TYPE
{
	aiplane,	//战斗机
	aiship,		//军舰
	building,	//建筑
	aibunker,	//碉堡
	aihgtw,		//高射炮塔
	aiboss,
	smallbuild
}
