/*
 * Tracks hit points and armor for one object and turns damage and armor penetration into HP loss
 * and a died flag.
 */
using UnityEngine;

/// <summary>
/// 生命值控制
/// </summary>
public class HealthController : MonoBehaviour {
	//最大生命值
	public int MaxHP;
	//当前生命值
	public int CurrentHP;
	//当前护甲
	public int ArmorVal;
	//是否死亡
	private bool isdied = false;
	//是否初始化完成
	private bool isinit = false;
	
	private void Start ()
	{
		init_heal();
	}
	
	public void init_heal()
	{
		if (!isinit)
		{
			CurrentHP = MaxHP;
			isdied = false;
			isinit = true;
		}
	}
	
	//设置生命
	public void set_heal(heal_att curheal)
	{
		MaxHP = curheal.maxhp;
		ArmorVal = curheal.def;
		CurrentHP = MaxHP;
		isdied = false;
	}
	
	//重置生命
	public void resetheal()
	{
		CurrentHP = MaxHP;
		isdied = false;
		isinit = true;
	}
	
	//获取伤害
	public bool getDamage( int hurtval,int penetrationVal)
	{
		// Penetration at or above armor adds the squared excess divided by 10 in integer math:
		// hurt 50, penetration 15, armor 5 gives 50 + 100/10 = 60. With penetration 5 and armor 15
		// the loss is 50 - 10 = 40. If that difference is 0 or less, a flat MaxHP/100 is taken
		// instead, which is 5 for MaxHP 500.
		if(penetrationVal >= ArmorVal)
		{
			CurrentHP -= hurtval;
			CurrentHP -= (penetrationVal - ArmorVal)*(penetrationVal - ArmorVal)/10;
		}
		else
		{
			if(hurtval - (ArmorVal - penetrationVal) > 0)//伤害大于护甲,才造成伤害
			{
				CurrentHP -= hurtval - (ArmorVal - penetrationVal);
			}
			else
			{
				CurrentHP -= MaxHP/100;
			}
		}
		if (CurrentHP <= 0)
		{
			isdied = true;
			CurrentHP = 0;
			// Clearing isinit lets a later init_heal call refill HP.
			isinit = false;
		}
		else
		{
			isdied = false;
		}
		return isdied;
	}
	//检查较低的生命值
	public bool check_lowhp()
	{
		if (CurrentHP < MaxHP*0.3f)
		{
			return true;
		}
		return false;
	}
	
	//设置死亡
	public void setDied()
	{
		isdied = true;
		CurrentHP = 0;
	}
}
