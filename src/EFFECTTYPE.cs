/// <summary>
/// Pooled effects handed out by EffectPool.
/// </summary>
public enum EFFECTTYPE
{
	diedexplosion,
	diedexplosion_ship,
	lowhpsmoke,
	lowhpsmoke_ship,
	lowhpsmoke_building,
	youdaodan,	//诱导弹
	missileExplosion
}
