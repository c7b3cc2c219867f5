using UnityEngine;

/// <summary>
/// A gun or launcher on a building or ship.
/// </summary>
public class WeaponFight : MonoBehaviour
{
	public bool ismachinegun;		//机炮 or 导弹
	public bool isfriendweapon;
	public int parent_num;			//owner's TypeIndex
	public int hurtdamage;
	public int penetrationVal;
	public Transform fighttarget;
	public AIController target_ai;
	public Fri_AIController target_fri;
}
