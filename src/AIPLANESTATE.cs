/// <summary>
/// What a friendly plane is doing.
/// </summary>
public enum AIPLANESTATE
{
	patrol,	//巡逻
	flyto,	//飞向目标点
	fight,	//战斗
	avoid	//躲避
}
