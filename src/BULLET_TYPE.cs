/// <summary>
/// Kind of a fired round (BulletController.bullettype).
/// </summary>
public enum BULLET_TYPE
{
	bullet,		//机炮子弹
	missile		//导弹
}
