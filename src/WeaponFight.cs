using UnityEngine;

/// <summary>
/// A gun or launcher on a building or ship. Its owner (the parent) hands it fighttarget and the
/// unit behind it; it turns to the target and fires bursts of rounds or a missile now and then.
/// </summary>
public class WeaponFight : MonoBehaviour
{
	public bool ismachinegun;		//机炮 or 导弹
	public bool isfriendweapon;
	public int parent_num;			//owner's TypeIndex
	public int hurtdamage;
	public int penetrationVal;
	public Transform fighttarget;
	public AIController target_ai;		//友军武器的目标
	public Fri_AIController target_fri;	//敌军武器的目标, null 是玩家
	public float shotspeed = 800f;
	public float intertime = 0.2f;		//机炮每发, 导弹每枚的间隔

	float timecheck;
	AIController owner_ai;
	Fri_AIController owner_fri;
	bulletmove curbullet;
	missilemove curmissile;
	Vector3 aimpos;

	void Start()
	{
		// transform.parent must be set by Start. If the parent has neither controller, only the
		// target's state decides whether this weapon fires.
		owner_ai = transform.parent.GetComponent<AIController>();
		owner_fri = transform.parent.GetComponent<Fri_AIController>();
	}

	void Update()
	{
		if (fighttarget == null || GlobalInf.gameover || !isalive())
		{
			return;
		}
		aimpos = calaimpos();
		transform.LookAt(aimpos);
		timecheck += Time.deltaTime;
		// A shot is due once more than intertime has passed, and the leftover time is dropped.
		// With intertime 0.2 and a frame landing at 0.25, the next shot comes 0.2 later, not 0.15.
		// At most one shot goes out per frame.
		if (timecheck > intertime)
		{
			timecheck = 0;
			if (ismachinegun)
			{
				curbullet = bulletpool.instance.GetBullet();
				curbullet.transform.position = transform.position;
				curbullet.transform.rotation = transform.rotation;
				// With targetAI cleared, shot() keeps the endpos computed here and turns the round
				// toward it.
				curbullet.targetAI = null;
				curbullet.isplayerbullet = isfriendweapon;
				curbullet.movespeed = shotspeed;
				curbullet.endpos = aimpos;
				curbullet.shot(hurtdamage, penetrationVal, parent_num, isfriendweapon);
			}
			else
			{
				curmissile = isfriendweapon ? missilepool.instance.GetMissile() : NPCmissilepool.instance.GetMissile();
				curmissile.transform.position = transform.position;
				curmissile.transform.rotation = transform.rotation;
				curmissile.targetAI = target_ai;
				curmissile.targetai_fri = target_fri;
				curmissile.targetTra = fighttarget;
				curmissile.isplayerbullet = isfriendweapon;
				curmissile.shot(hurtdamage, penetrationVal, parent_num, 0);
			}
		}
	}

	//自己和目标都活着
	bool isalive()
	{
		if ((owner_ai != null && owner_ai.isdie) || (owner_fri != null && owner_fri.isdie))
		{
			return false;
		}
		if (isfriendweapon)
		{
			// A friendly weapon fires only at a live target_ai. A fighttarget alone is not enough.
			return target_ai != null && !target_ai.isdie;
		}
		if (target_fri != null)
		{
			return !target_fri.isdie;
		}
		// An enemy weapon with no target_fri aims at the player, so it stops only when the
		// player's plane is dead.
		return !plane_smothfollow.instance.isdied;
	}

	Vector3 calaimpos()
	{
		if (target_ai != null)
		{
			return target_ai.CalcAimPos(transform.position, shotspeed);
		}
		if (target_fri != null)
		{
			return target_fri.CalcAimPos(transform.position, shotspeed);
		}
		return plane_smothfollow.instance.playerAim(transform.position, shotspeed);
	}
}
