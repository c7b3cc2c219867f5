/*
 * Flies one enemy plane each frame. While dead it falls and explodes; while taking off it climbs
 * away from the deck. Otherwise it keeps a target, runs one AIPLANESTATE step that sets
 * curTargetPos and may switch state, then steers toward that point and may drop a decoy. Reset_AI
 * re-arms the plane from Cur_att, and take_off resets it again before a carrier launch. Patrol and
 * avoid points are pulled back inside the fly range around GlobalInf.centerpoint and to heights
 * between 450 and 2000.
 */
using UnityEngine;

/// <summary>
/// 敌机 AI, the twin of Fri_plane: takes off from a carrier, then patrols, flies to, fights and
/// avoids its target (a friend, the player, or in free for all another enemy).
/// </summary>
public class AI_plane : AIController
{
	public AIPLANESTATE CurAIState;
	public Vector3 curTargetPos;
	float maxspeed;
	float normalspeed;
	public float machineshotspeed;
	float accspeed = 20;
	public Transform leftfire;
	public Transform rightfire;

	public int bullet_hurtdamage;
	public int bullet_penetrationVal;
	public int missile_hurtdamage;
	public int missile_penetrationVal;
	public Transform youdaodan_point;
	public Vector3 tempdir;
	public float curangleZ;
	public float maxangleZ = 45;
	public Vector3 patrolpoint;
	public float patroldis;
	Vector3 tempcalpos;
	Vector3 tempcaldir;
	int calangle;
	bulletmove curbullet;
	missilemove curmissile;
	bool isexplo;
	bool ishaveyoudaodan;
	float timeofyoudao;
	bool havemiss;
	Effectobj tempeffect;
	public Vector3 aimpoint;
	bool isleftshot;
	bool haveshotmissile;
	int bulletnum;
	/// <summary>
	/// bulletnum counts up from 0 while it is at most this value, so one aiming pass fires up to 11
	/// rounds.
	/// </summary>
	int bullet_limit = 10;
	bool isavoid;
	bool repatrol;
	Vector3 inversepos;
	public float rotatediss;
	float curspeed;

	public bool istakeoff;
	public float up;

	void Start()
	{
		init_plane();
	}

	public void init_plane()
	{
		// One-time setup that later resets skip, so patrolpoint stays at the position of the first
		// spawn.
		if (!isinit)
		{
			// Update re-targets when targettime passes 30 and then sets it to 0, so starting at 25
			// makes the first forced re-target come after 5 s with a target.
			targettime = 25;
			m_transform = transform;
			patrolpoint = m_transform.position;
			curTargetPos = patrolpoint;
			maincam = plane_smothfollow.instance.mainCam;
			bodyself.localRotation = Quaternion.Euler(Vector3.zero);
			isexplo = false;
			effectpoint = bodyself;
			lowhpsmoke = null;
			explosionobj = null;
			isinit = true;
		}
	}

	//每次出生的属性
	public void init_info(Attribute curatt)
	{
		// Each spawn starts in flyto at the attribute's speed. maxspeed, the top speed while
		// avoiding, is a random whole number from 160 to 179.
		this.CurAIState = AIPLANESTATE.flyto;
		isdie = false;
		Cur_att = curatt;
		AIspeed = curatt.maxspeed;
		normalspeed = curatt.maxspeed;
		maxspeed = Random.Range(160, 180);
		bullet_hurtdamage = curatt.curweapon.machgun;
		bullet_penetrationVal = curatt.curweapon.machgun_pen;
		missile_hurtdamage = curatt.curweapon.missile;
		missile_penetrationVal = curatt.curweapon.missile_pen;
		havemiss = curatt.curweapon.havemiss;
		health_con.set_heal(curatt.curhealatt);

		// Distance scaling is used only above MidLowQuality; otherwise the body goes back to unit
		// scale, so no enlargement from an earlier life remains.
		if (GlobalInf.CurrentQuality > GlobalInf.AppQuality.MidLowQuality)
		{
			ishavescale = true;
		}
		else
		{
			ishavescale = false;
			bodyself.transform.localScale = new Vector3(1, 1, 1);
		}
	}

	public override void Reset_AI()
	{
		base.Reset_AI();
		init_plane();
		init_info(Cur_att);
		changeHP();
	}

	void Update()
	{
		if (ishavescale)
		{
			scaleupdate();
		}
		if (isdie)
		{
			diedfun();
			diedmove();
		}
		else if (!GlobalInf.gameover)
		{
			if (istakeoff)
			{
				takeoff_update();
				return;
			}
			if (targetTrans == null)
			{
				findTarget();
			}
			else
			{
				targettime += Time.deltaTime;
				// Forced re-target every 30 s; that frame skips both the state step and movement.
				if (targettime > 30)
				{
					findTarget();
					targettime = 0;
					return;
				}
			}
			if (targetTrans != null)
			{
				switch (CurAIState)
				{
					case AIPLANESTATE.patrol:
						patrolstate();
						break;
					case AIPLANESTATE.flyto:
						flytostate();
						break;
					case AIPLANESTATE.fight:
						fightstate();
						break;
					case AIPLANESTATE.avoid:
						avoidstate();
						break;
				}
			}
			else
			{
				patrolstate();
			}
			movetotarget();
			youdaodanFire();
		}
	}

	public void diedmove()
	{
		m_transform.Translate(0, 0, AIspeed * Time.deltaTime);
		// The nose eases toward 85 degrees of pitch, nearly straight down, while the body rolls 70
		// degrees a second; forward speed stays at AIspeed.
		m_transform.rotation = Quaternion.Lerp(m_transform.rotation, Quaternion.Euler(85, 0, 0), Time.deltaTime * 0.2f);
		bodyself.Rotate(0, 0, Time.deltaTime * 70, Space.Self);
		// Once diedtime passes 4 s the explosion plays once; switching it off and then on restarts
		// it even if it was still active.
		if (diedtime > 4 && isexplo == false)
		{
			isexplo = true;
			if (explosionobj != null)
			{
				UnityVersionUtil.SetActiveRecursive(explosionobj.gameObject, false);
				UnityVersionUtil.SetActiveRecursive(explosionobj.gameObject, true);
			}
		}
	}

	//被导弹锁定时, 60秒一次诱导弹
	public void youdaodanFire()
	{
		if (havemiss)
		{
			if (ishaveyoudaodan)
			{
				timeofyoudao += Time.deltaTime;
				if (timeofyoudao > 60)
				{
					ishaveyoudaodan = false;
					timeofyoudao = 0;
				}
			}
			if (ismissileaim && !ishaveyoudaodan)
			{
				for (int i = 0; i < curaimmissilelist.Count; i++)
				{
					// The first locked missile within 100 m triggers one roll. Random.Range(0,10)
					// gives 0 to 9, so only 8 or 9 fire a decoy, a 2-in-10 chance. The lock flag
					// is cleared either way, so another roll needs a new lock.
					if (Vector3.Distance(curaimmissilelist[i].m_transform.position, m_transform.position) < 100)
					{
						if (Random.Range(0, 10) > 7)
						{
							youdaodanfire();
							timeofyoudao = 0;
							ishaveyoudaodan = true;
						}
						ismissileaim = false;
						break;
					}
				}
				if (curaimmissilelist.Count == 0)
				{
					ismissileaim = false;
				}
			}
		}
	}

	public void youdaodanfire()
	{
		tempeffect = EffectPool.instance.GetEffectObj(EFFECTTYPE.youdaodan);
		if (tempeffect != null)
		{
			tempeffect.transform.parent = youdaodan_point;
			tempeffect.transform.localPosition = Vector3.zero;
			tempeffect.transform.localRotation = Quaternion.identity;
			tempeffect.showeffect();
		}
		for (int i = 0; i < curaimmissilelist.Count; i++)
		{
			curaimmissilelist[i].targetAI = null;
			curaimmissilelist[i].ishaveaim = false;
		}
		curaimmissilelist.Clear();
	}

	public void patrolstate()
	{
		if (Vector3.Distance(m_transform.position, curTargetPos) <= this.AIspeed)
		{
			curTargetPos = getRandomPoint();
			if ((curTargetPos.y < 450) || (curTargetPos.y > 2000))
			{
				// Heights outside the band become 800 to 2000 in steps of 200, since
				// Random.Range(4,11) yields 4 to 10.
				curTargetPos.y = Random.Range(4, 11) * 200;
			}
			if (Mathf.Abs(curTargetPos.x - GlobalInf.centerpoint.x) > GlobalInf.flyrange_AI)
			{
				// Too far from the centre on x, the value is replaced by the centre plus or minus
				// up to 1200, in steps of 200 (Random.Range(-6,7) yields -6 to 6); z is handled
				// the same way below.
				curTargetPos.x = Random.Range(-6, 7) * 200 + GlobalInf.centerpoint.x;
			}
			if (Mathf.Abs(curTargetPos.z - GlobalInf.centerpoint.z) > GlobalInf.flyrange_AI)
			{
				curTargetPos.z = Random.Range(-6, 7) * 200 + GlobalInf.centerpoint.z;
			}
		}
	}

	public Vector3 getRandomPoint()
	{
		// The heading moves on 45 to 99 degrees each time, so successive points walk around the
		// circle; for example, 300 + 90 wraps to 30.
		calangle = (calangle + Random.Range(45, 100)) % 360;
		tempcaldir = new Vector3(Mathf.Cos(calangle * Mathf.Deg2Rad), 0, Mathf.Sin(calangle * Mathf.Deg2Rad));
		// The point lies patroldis from patrolpoint, opposite that heading, with -30 to 29 of
		// height jitter.
		tempcalpos = patrolpoint + (-tempcaldir) * patroldis + Vector3.up * Random.Range(-30, 30);
		return tempcalpos;
	}

	public void flytostate()
	{
		curTargetPos = targetTrans.position;
		// Inside FightDistance the plane starts fighting. The range check below runs afterwards
		// and wins, so an out-of-range target or a low altitude sends it to avoid instead.
		if (Vector3.Distance(m_transform.position, targetTrans.position) < this.FightDistance)
		{
			CurAIState = AIPLANESTATE.fight;
		}
		if ((Mathf.Abs(curTargetPos.x - GlobalInf.centerpoint.x) > GlobalInf.flyrange_AI) || (Mathf.Abs(curTargetPos.z - GlobalInf.centerpoint.z) > GlobalInf.flyrange_AI) || (m_transform.position.y < 450))
		{
			CurAIState = AIPLANESTATE.avoid;
			isavoid = false;
			repatrol = true;
		}
	}

	//瞄准: 友军, 自相残杀时的敌机, 否则玩家
	Vector3 calaimpos()
	{
		if (targetFri != null)
		{
			return targetFri.CalcAimPos(m_transform.position, this.machineshotspeed);
		}
		if (targetAI != null)
		{
			return targetAI.CalcAimPos(m_transform.position, this.machineshotspeed);
		}
		return plane_smothfollow.instance.playerAim(m_transform.position, this.machineshotspeed);
	}

	public void fightstate()
	{
		if (AIspeed > normalspeed)
		{
			AIspeed -= Time.deltaTime * accspeed;
		}
		curTargetPos = targetTrans.position;
		// Fires only while the target is within 10 degrees of the nose. Leaving that cone resets
		// the burst count and the missile flag, which starts a new pass.
		if (Vector3.Angle(m_transform.forward, targetTrans.position - m_transform.position) < 10)
		{
			aimpoint = calaimpos();
			if (bulletnum <= bullet_limit)
			{
				curbullet = bulletpool.instance.GetBullet();
				if (curbullet != null)
				{
					// Rounds alternate between the two muzzles, both using leftfire's rotation,
					// and head for the lead point passed in endpos.
					curbullet.transform.position = isleftshot ? leftfire.position : rightfire.position;
					curbullet.transform.rotation = leftfire.rotation;
					curbullet.targetAI = null;
					curbullet.isplayerbullet = false;
					curbullet.movespeed = machineshotspeed;
					curbullet.endpos = aimpoint;
					curbullet.shot(bullet_hurtdamage, bullet_penetrationVal, TypeIndex);
					bulletnum++;
					isleftshot = !isleftshot;
				}
			}
			if (!haveshotmissile)
			{
				// One missile per pass, and only when the plane is more than 100 behind the target
				// along the target's own forward axis.
				if (targetTrans.InverseTransformPoint(m_transform.position).z < -100)
				{
					curmissile = NPCmissilepool.instance.GetMissile();
					if (curmissile != null)
					{
						curmissile.transform.position = leftfire.position;
						curmissile.transform.rotation = leftfire.rotation;
						curmissile.targetAI = targetAI;
						curmissile.targetai_fri = targetFri;
						curmissile.targetTra = targetTrans;
						curmissile.isplayerbullet = false;
						curmissile.shot(missile_hurtdamage, missile_penetrationVal, TypeIndex, AIspeed);
						haveshotmissile = true;
					}
				}
			}
		}
		else
		{
			haveshotmissile = false;
			bulletnum = 0;
		}
		// Breaks off when closer than a fifth of FightDistance, when below 450, or when the target
		// leaves the fly range.
		if (Vector3.Distance(m_transform.position, targetTrans.position) < (this.FightDistance * 0.2f) || m_transform.position.y < 450
			|| Mathf.Abs(curTargetPos.x - GlobalInf.centerpoint.x) > GlobalInf.flyrange_AI || Mathf.Abs(curTargetPos.z - GlobalInf.centerpoint.z) > GlobalInf.flyrange_AI)
		{
			CurAIState = AIPLANESTATE.avoid;
			isavoid = false;
			repatrol = true;
		}
	}

	public void avoidstate()
	{
		if (AIspeed < maxspeed)
		{
			AIspeed += Time.deltaTime * accspeed;
		}
		if (isavoid == false)
		{
			inversepos = targetTrans.InverseTransformPoint(m_transform.position);
			// Computed once per avoid, in the target's frame: FightDistance out to the side the
			// plane is on, a fifth of it up or down matching the plane, and a fifth of it along
			// the target's forward axis away from the plane. For example, with FightDistance 1000
			// and the plane at local (30,-10,-200), the point is target + right*1000 - world
			// up*200 + forward*200.
			curTargetPos = targetTrans.position + Mathf.Sign(inversepos.x) * targetTrans.right * FightDistance + Mathf.Sign(inversepos.y) * Vector3.up * FightDistance * 0.2f - Mathf.Sign(inversepos.z) * targetTrans.forward * FightDistance * 0.2f;
			if ((curTargetPos.y < 450) || (curTargetPos.y > 2000))
			{
				curTargetPos.y = Random.Range(4, 11) * 200;
			}
			if (Mathf.Abs(curTargetPos.x - GlobalInf.centerpoint.x) > GlobalInf.flyrange_AI)
			{
				curTargetPos.x = Random.Range(-6, 7) * 200 + GlobalInf.centerpoint.x;
			}
			if (Mathf.Abs(curTargetPos.z - GlobalInf.centerpoint.z) > GlobalInf.flyrange_AI)
			{
				curTargetPos.z = Random.Range(-6, 7) * 200 + GlobalInf.centerpoint.z;
			}
			isavoid = true;
			repatrol = false;
		}
		// Returns to fight on reaching the point; repatrol stops this from firing again until a
		// new point is computed.
		if (Vector3.Distance(m_transform.position, curTargetPos) < AIspeed && repatrol == false)
		{
			CurAIState = AIPLANESTATE.fight;
			repatrol = true;
		}
		if (Vector3.Distance(m_transform.position, targetTrans.position) > (this.FightDistance * 1.2f))
		{
			CurAIState = AIPLANESTATE.fight;
		}
	}

	public void movetotarget()
	{
		m_transform.Translate(0, 0, AIspeed * Time.deltaTime);
		tempdir = m_transform.InverseTransformPoint(curTargetPos);
		m_transform.rotation = Quaternion.Slerp(m_transform.rotation, Quaternion.LookRotation(curTargetPos - m_transform.position), Time.deltaTime * rotatediss);
		curangleZ = bodyself.localEulerAngles.z;
		if (Mathf.Abs(tempdir.x) > 50)
		{
			// A target more than 50 off to one side gives a full bank of maxangleZ, leaning
			// opposite to x. Closer in, the bank is proportional; for example, x = 25 gives -22.5
			// degrees with maxangleZ 45.
			curangleZ = Mathf.LerpAngle(curangleZ, (-tempdir.x) / Mathf.Abs(tempdir.x) * maxangleZ, Time.deltaTime * 2);
		}
		else
		{
			curangleZ = Mathf.LerpAngle(curangleZ, (-tempdir.x) / 50 * maxangleZ, Time.deltaTime * 2);
		}
		bodyself.localRotation = Quaternion.Euler(0, 0, curangleZ);
	}

	//从舰上起飞
	public void take_off(Vector3 startpos, Vector3 endpos)
	{
		Reset_AI();
		this.curspeed = 0;
		up = 0;
		m_transform.position = startpos;
		m_transform.rotation = Quaternion.Euler(Vector3.zero);
		// Faces along the deck from startpos toward endpos. Activation comes last, with istakeoff
		// set so that Update runs the take-off roll.
		m_transform.forward = (endpos - startpos).normalized;
		UnityVersionUtil.SetActiveRecursive(m_transform.gameObject, true);
		istakeoff = true;
	}

	public void takeoff_update()
	{
		if (curspeed < AIspeed)
		{
			// Accelerates at 10 per second, and take-off ends once curspeed reaches AIspeed; for
			// example, that takes 10 s for AIspeed 100.
			curspeed += Time.deltaTime * 10f;
		}
		else
		{
			istakeoff = false;
		}
		if (curspeed > 0.5f * AIspeed)
		{
			// Climbing starts above half speed; for example, with AIspeed 100 and curspeed 80, up
			// is 6 per second.
			up = (curspeed - 0.5f * AIspeed) * 0.2f;
		}
		m_transform.Translate(0, up * Time.deltaTime, curspeed * Time.deltaTime);
	}

	float dis;
	float scale_ratio;
	public bool ishavescale;
	public void scaleupdate()
	{
		dis = Vector3.Distance(maincam.transform.position, m_transform.position);
		// Distance is capped at half FightDistance, and scale = 0.002*dis + 0.8 with a minimum of
		// 1, so the plane grows beyond 100; for example, 500 gives 1.8.
		if (dis > FightDistance * 0.5f)
		{
			dis = FightDistance * 0.5f;
		}
		scale_ratio = 0.002f * dis + 0.8f;
		if (scale_ratio < 1)
		{
			scale_ratio = 1f;
		}
		bodyself.transform.localScale = new Vector3(scale_ratio, scale_ratio, scale_ratio);
	}
}
