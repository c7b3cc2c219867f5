/*
 * A friendly building: init_build wires up the camera, the effect anchor and weapon ownership once
 * per life. init_info loads weapon damage, penetration and healing from an Attribute. While alive
 * it looks for a target every frame and every two seconds passes it to the weapon if the target is
 * within twice FightDistance. While dead it runs the shared death timer and sinks.
 */
using UnityEngine;
public class Fri_building : Fri_AIController
{
	public WeaponFight weapon;
	private float intertime;
	public bool canFight;
	private void Start()
	{
		init_build();
	}
	public void init_build()
	{
		// The isinit guard is cleared by GetDamage on death, so Reset_Fri_AI runs this setup
		// again.
		if (!isinit)
		{
			m_transform = transform;
			maincam = plane_smothfollow.instance.mainCam;
			effectpoint = bodyself;
			lowhpsmoke = null;
			explosionobj = null;
			if (canFight && weapon != null)
			{
				// Marks the weapon as friendly and tags it with this unit's TypeIndex.
				weapon.isfriendweapon = true;
				weapon.parent_num = TypeIndex;
			}
			isinit = true;
		}
	}
	public void init_info(Attribute curatt)
	{
		isdie = false;
		Cur_att = curatt;
		if (weapon != null)
		{
			// Machine-gun weapons take the machine-gun stats and all others take the missile
			// stats.
			if (weapon.ismachinegun)
			{
				weapon.hurtdamage = curatt.curweapon.machgun;
				weapon.penetrationVal = curatt.curweapon.machgun_pen;
			}
			else
			{
				weapon.hurtdamage = curatt.curweapon.missile;
				weapon.penetrationVal = curatt.curweapon.missile_pen;
			}
		}
		health_con.set_heal(curatt.curhealatt);
	}
	public override void Reset_Fri_AI()
	{
		base.Reset_Fri_AI();
		init_build();
		// Reapplies the stored Cur_att, so init_info must have been called with an Attribute
		// before the first reset.
		init_info(Cur_att);
		changeHP();
	}
	private void Update()
	{
		if (isdie)
		{
			diedfun();
			diedmove();
		}
		else
		{
			findTarget();
			if (canFight)
			{
				intertime += Time.deltaTime;
				if (intertime > 2f)
				{
					intertime = 0f;
					if (targetTra != null)
					{
						// Targets within twice FightDistance (4000 with the default value) are
						// handed to the weapon, and farther ones clear it.
						if (Vector3.Distance(m_transform.position, targetTra.position) < FightDistance * 2f)
						{
							if (weapon != null)
							{
								weapon.fighttarget = targetTra;
								weapon.target_ai = targetAI;
							}
						}
						else if (weapon != null)
						{
							weapon.fighttarget = null;
							weapon.target_ai = null;
						}
					}
				}
			}
		}
	}
	public void diedmove()
	{
		// Translate defaults to local space, so the building sinks 20 units per second along its
		// own down axis, about 100 units before diedfun deactivates it.
		m_transform.Translate(0f, Time.deltaTime * -20f, 0f);
	}
}
