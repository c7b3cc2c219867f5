/// <summary>
/// 游戏模式: the level campaign or one of the four challenges (GlobalInf.chanllengeid 6-9).
/// </summary>
public enum TASKMODE
{
	level,
	chanllenge
}
