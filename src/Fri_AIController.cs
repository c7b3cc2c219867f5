/*
 * Shared behaviour for friendly units: it handles damage and death, pooled smoke and explosion
 * effects, kill counters, HUD health, name and direction markers, minimap flags and an aim-point
 * calculation. Subclasses such as Fri_building call findTarget each frame while alive and diedfun
 * while dead. GetDamage sets isdie, which moves a unit from the first path to the second. Effects
 * are taken from EffectPool when the unit is hit or killed. Five seconds after death diedfun hands
 * them back to the pool with the same type mapping and deactivates the object.
 */
using UnityEngine;
using System.Collections.Generic;
public class Fri_AIController : MonoBehaviour
{
	public bool isdie;
	public AI_TYPE fri_type;
	public Transform bodyself;
	public float FightDistance = 2000f;
	public List<missilemove> curaimmissilelist = new List<missilemove>();
	public bool ismissileaim;
	public Transform m_transform;
	public float AIspeed;
	public Transform targetTra;
	public AIController targetAI;
	public float targettime;
	private Vector3 targetDir;
	private float angle;
	private float distance;
	private float a;
	private float b;
	private float c;
	private float d;
	private float r;
    
	public Attribute Cur_att;
	public HealthController health_con;
	public Camera maincam;
	public int TypeIndex;
	public int minimapindex;
	private Vector3 curscreenpos;
	public bool isinit;
	public Effectobj lowhpsmoke;
	public Effectobj explosionobj;
	public Transform effectpoint;
	public float diedtime;
	public FightInfo fightinfo;
	/// <summary>
	/// Planes and ships each have their own counter. building, aibunker, aihgtw, aiboss and
	/// smallbuild all add to killnum_build, and any other type is not counted.
	/// </summary>
	public void change_fightinfo(AI_TYPE diedtype)
	{
		switch (diedtype)
		{
		case AI_TYPE.aiplane:
			fightinfo.killnum_plane++;
			break;
		case AI_TYPE.aiship:
			fightinfo.killnum_ship++;
			break;
		case AI_TYPE.building:
			fightinfo.killnum_build++;
			break;
		case AI_TYPE.aibunker:
			fightinfo.killnum_build++;
			break;
		case AI_TYPE.aihgtw:
			fightinfo.killnum_build++;
			break;
		case AI_TYPE.aiboss:
			fightinfo.killnum_build++;
			break;
		case AI_TYPE.smallbuild:
			fightinfo.killnum_build++;
			break;
		}
	}
	/// <summary>
	/// This is an empty hook that subclasses override to restore their state when the unit is
	/// reused.
	/// </summary>
	public virtual void Reset_Fri_AI()
	{
	}
    
	public void findTarget()
	{
		// Planes and other types differ only in the second argument passed to calaitarget.
		if (fri_type == AI_TYPE.aiplane)
		{
			targetAI = AIPool.instance.calaitarget(m_transform.position, true, -1, false);
		}
		else
		{
			targetAI = AIPool.instance.calaitarget(m_transform.position, false, -1, false);
		}
		// Once the game is over, the target is cleared even if the pool returned one.
		if (GlobalInf.gameover)
		{
			targetTra = null;
		}
		else if (targetAI != null)
		{
			targetTra = targetAI.m_transform;
		}
		else
		{
			targetTra = null;
		}
	}
    
	public void Setdied()
	{
		// Sends the full MaxHP with penetration equal to ArmorVal through the normal damage path.
		// The parent value -2 is passed on to check_fightinfo.
		GetDamage(health_con.MaxHP, health_con.ArmorVal, -2);
	}
	public void GetDamage(int hurt, int pene, int parent)
	{
		// A dead unit ignores further hits.
		if (!isdie)
		{
			if (health_con.getDamage(hurt, pene))
			{
				// Clearing isinit lets a subclass's init run again when the unit is reset.
				isinit = false;
				isdie = true;
				fightinfo.diednum++;
				AIPool.instance.check_fightinfo(fri_type, parent, TypeIndex);
				// An explosion is taken only if none is held yet. aihgtw, aibunker and any
				// unlisted type get no explosion.
				if (explosionobj == null)
				{
					switch (fri_type)
					{
					case AI_TYPE.aiplane:
						explosionobj = EffectPool.instance.GetEffectObj(EFFECTTYPE.diedexplosion);
						break;
					case AI_TYPE.aiship:
						explosionobj = EffectPool.instance.GetEffectObj(EFFECTTYPE.diedexplosion_ship);
						break;
					case AI_TYPE.aiboss:
						explosionobj = EffectPool.instance.GetEffectObj(EFFECTTYPE.diedexplosion_ship);
						break;
					case AI_TYPE.building:
						explosionobj = EffectPool.instance.GetEffectObj(EFFECTTYPE.diedexplosion_ship);
						break;
					case AI_TYPE.smallbuild:
						explosionobj = EffectPool.instance.GetEffectObj(EFFECTTYPE.diedexplosion);
						break;
					}
					if (explosionobj != null)
					{
						explosionobj.transform.parent = effectpoint;
						explosionobj.transform.localPosition = Vector3.zero;
						explosionobj.transform.localRotation = Quaternion.Euler(Vector3.zero);
						if (!UnityVersionUtil.IsActive(explosionobj.gameObject))
						{
							UnityVersionUtil.SetActiveRecursive(explosionobj.gameObject, true);
						}
					}
				}
				switch (fri_type)
				{
				case AI_TYPE.aiplane:
					// The sound call receives the distance from this unit to the player's plane.
					MonoInstance<AudioController>.instance.play(AudioType.planeExplosion, Vector3.Distance(m_transform.position, PlaneMoveController.instance.m_transform.position));
					break;
				case AI_TYPE.aiship:
					MonoInstance<AudioController>.instance.play(AudioType.ShipExplosion, Vector3.Distance(m_transform.position, PlaneMoveController.instance.m_transform.position));
					break;
				case AI_TYPE.aiboss:
					MonoInstance<AudioController>.instance.play(AudioType.BuildExplosion, Vector3.Distance(m_transform.position, PlaneMoveController.instance.m_transform.position));
					break;
				case AI_TYPE.building:
					MonoInstance<AudioController>.instance.play(AudioType.BuildExplosion, Vector3.Distance(m_transform.position, PlaneMoveController.instance.m_transform.position));
					break;
				case AI_TYPE.smallbuild:
					MonoInstance<AudioController>.instance.play(AudioType.BuildExplosion, Vector3.Distance(m_transform.position, PlaneMoveController.instance.m_transform.position));
					break;
				}
			}
			// Runs on every hit, including the killing one, but attaches smoke only once. Only
			// aiplane, aiship, aihgtw and building have a smoke effect.
			if (health_con.check_lowhp() && lowhpsmoke == null)
			{
				switch (fri_type)
				{
				case AI_TYPE.aiplane:
					lowhpsmoke = EffectPool.instance.GetEffectObj(EFFECTTYPE.lowhpsmoke);
					break;
				case AI_TYPE.aiship:
					lowhpsmoke = EffectPool.instance.GetEffectObj(EFFECTTYPE.lowhpsmoke_ship);
					break;
				case AI_TYPE.aihgtw:
					lowhpsmoke = EffectPool.instance.GetEffectObj(EFFECTTYPE.lowhpsmoke_building);
					break;
				case AI_TYPE.building:
					lowhpsmoke = EffectPool.instance.GetEffectObj(EFFECTTYPE.lowhpsmoke_building);
					break;
				}
				if (lowhpsmoke != null)
				{
					lowhpsmoke.transform.parent = effectpoint;
					lowhpsmoke.transform.localPosition = Vector3.zero;
					lowhpsmoke.transform.localRotation = Quaternion.Euler(Vector3.zero);
					if (!UnityVersionUtil.IsActive(lowhpsmoke.gameObject))
					{
						UnityVersionUtil.SetActiveRecursive(lowhpsmoke.gameObject, true);
					}
				}
			}
			changeHP();
		}
	}
	/// <summary>
	/// Called each frame while dead. diedtime is reset when the five seconds pass, so a reused unit
	/// starts its next death with a fresh timer.
	/// </summary>
	public void diedfun()
	{
		diedtime += Time.deltaTime;
		if (diedtime > 5f)
		{
			diedtime = 0f;
			if (lowhpsmoke != null)
			{
				switch (fri_type)
				{
				case AI_TYPE.aiplane:
					EffectPool.instance.RecycleEffect(EFFECTTYPE.lowhpsmoke, lowhpsmoke);
					break;
				case AI_TYPE.aiship:
					EffectPool.instance.RecycleEffect(EFFECTTYPE.lowhpsmoke_ship, lowhpsmoke);
					break;
				case AI_TYPE.aihgtw:
					EffectPool.instance.RecycleEffect(EFFECTTYPE.lowhpsmoke_building, lowhpsmoke);
					break;
				case AI_TYPE.building:
					EffectPool.instance.RecycleEffect(EFFECTTYPE.lowhpsmoke_building, lowhpsmoke);
					break;
				}
			}
			if (explosionobj != null)
			{
				switch (fri_type)
				{
				case AI_TYPE.aiplane:
					EffectPool.instance.RecycleEffect(EFFECTTYPE.diedexplosion, explosionobj);
					break;
				case AI_TYPE.aiship:
					EffectPool.instance.RecycleEffect(EFFECTTYPE.diedexplosion_ship, explosionobj);
					break;
				case AI_TYPE.aiboss:
					EffectPool.instance.RecycleEffect(EFFECTTYPE.diedexplosion_ship, explosionobj);
					break;
				case AI_TYPE.building:
					EffectPool.instance.RecycleEffect(EFFECTTYPE.diedexplosion_ship, explosionobj);
					break;
				case AI_TYPE.smallbuild:
					EffectPool.instance.RecycleEffect(EFFECTTYPE.diedexplosion, explosionobj);
					break;
				}
			}
			// The references are cleared even for types that had no recycle case, so the next life
			// fetches new effects.
			lowhpsmoke = null;
			explosionobj = null;
			UnityVersionUtil.SetActiveRecursive(gameObject, false);
		}
	}
	public void changeHP()
	{
		UIController.instance.fri_changeHP(TypeIndex, health_con.CurrentHP, health_con.MaxHP);
	}
    
	public void addmissile(missilemove mis)
	{
		curaimmissilelist.Add(mis);
	}
	public void decaimMissile(missilemove mis)
	{
		// The missile must already be in the list. Otherwise IndexOf gives -1, which RemoveAt does
		// not accept.
		curaimmissilelist.RemoveAt(curaimmissilelist.IndexOf(mis));
		mis.ishaveaim = false;
	}
	private Vector3 UIscreenpos;
	private float dirflagoffset;
	private float scale_rate;
	public void showHPanddir()
	{
		dirflagoffset = 32f * GlobalInf.ratioReltoUI;
		curscreenpos = maincam.WorldToScreenPoint(bodyself.position);
		// Counts as on screen only when strictly inside the screen bounds and in front of the
		// camera (z > 0).
		if (curscreenpos.x > 0f && curscreenpos.y > 0f && curscreenpos.x < Screen.width && curscreenpos.y < Screen.height && curscreenpos.z > 0f)
		{
			if (GlobalInf.gamemode == TASKMODE.chanllenge && fri_type == AI_TYPE.aiplane)
			{
				UIController.instance.fri_nameshow(curscreenpos, TypeIndex, true);
			}
			UIController.instance.fri_showHP(curscreenpos, TypeIndex, true);
			UIController.instance.fri_dirshow(Vector3.zero, TypeIndex, false, 0.6f, AI_TYPE.aiplane);
		}
		else
		{
			// For example, with FightDistance 2000: at 1800 units the result is 0.1 + 0.4 = 0.5,
			// at 1600 or closer it clamps to 0.6, and beyond 2000 it clamps to 0.4.
			scale_rate = (FightDistance - Vector3.Distance(bodyself.position, maincam.transform.position)) / FightDistance + 0.4f;
			if (scale_rate < 0.4f)
			{
				scale_rate = 0.4f;
			}
			if (scale_rate > 0.6f)
			{
				scale_rate = 0.6f;
			}
			// The edge inset shrinks with distance. For example, 32 × ratio 1 × 0.5 gives 16
			// pixels.
			dirflagoffset *= scale_rate;
			if (GlobalInf.gamemode == TASKMODE.chanllenge && fri_type == AI_TYPE.aiplane)
			{
				UIController.instance.fri_nameshow(Vector3.zero, TypeIndex, false);
			}
			UIController.instance.fri_showHP(Vector3.zero, TypeIndex, false);
			// The target is in front of the camera but off screen, so the arrow is kept on screen,
			// inset from any edge it crosses.
			if (curscreenpos.z > 0f)
			{
				UIscreenpos = curscreenpos;
				if (UIscreenpos.x < 0f)
				{
					UIscreenpos.x = dirflagoffset;
				}
				if (UIscreenpos.x > Screen.width)
				{
					UIscreenpos.x = Screen.width - dirflagoffset;
				}
				if (UIscreenpos.y < 0f)
				{
					UIscreenpos.y = dirflagoffset;
				}
				if (UIscreenpos.y > Screen.height)
				{
					UIscreenpos.y = Screen.height - dirflagoffset;
				}
				UIController.instance.fri_dirshow(UIscreenpos, TypeIndex, true, scale_rate, fri_type);
			}
			else
			{
				// Behind the camera the projected point comes out mirrored, so it is flipped
				// first. The sign of the camera-space x then pins the arrow to the right or left
				// edge, and y is clamped.
				UIscreenpos = curscreenpos;
				UIscreenpos.x = Screen.width - UIscreenpos.x;
				UIscreenpos.y = Screen.height - UIscreenpos.y;
				if (maincam.transform.InverseTransformPoint(bodyself.position).x > 0f)
				{
					UIscreenpos.x = Screen.width - dirflagoffset;
					if (UIscreenpos.y < 0f)
					{
						UIscreenpos.y = dirflagoffset;
					}
					if (UIscreenpos.y > Screen.height)
					{
						UIscreenpos.y = Screen.height - dirflagoffset;
					}
				}
				else
				{
					UIscreenpos.x = dirflagoffset;
					if (UIscreenpos.y < 0f)
					{
						UIscreenpos.y = dirflagoffset;
					}
					if (UIscreenpos.y > Screen.height)
					{
						UIscreenpos.y = Screen.height - dirflagoffset;
					}
				}
				UIController.instance.fri_dirshow(UIscreenpos, TypeIndex, true, scale_rate, fri_type);
			}
		}
	}
	public void disappearhp_dir()
	{
		if (GlobalInf.gamemode == TASKMODE.chanllenge && fri_type == AI_TYPE.aiplane)
		{
			UIController.instance.fri_nameshow(Vector3.zero, TypeIndex, false);
		}
		UIController.instance.fri_showHP(Vector3.zero, TypeIndex, false);
		UIController.instance.fri_dirshow(Vector3.zero, TypeIndex, false, 0.6f, AI_TYPE.aiplane);
	}
	public void minimapshow()
	{
		// minimapshow and minimapdis differ only in the final flag, false and true.
		minimapcontroller.instance.fri_show_flag(fri_type, m_transform.position, m_transform.eulerAngles.y, minimapindex, false);
	}
	public void minimapdis()
	{
		minimapcontroller.instance.fri_show_flag(fri_type, m_transform.position, m_transform.eulerAngles.y, minimapindex, true);
	}
	private bool tempisaim;
	private Vector3 tempaimpos;
	/// <summary>
	/// Finds a point along the unit's forward direction to aim at for a shot from bulletpos at
	/// gunspeed. The value from GetDelta must be non-negative and finite before GetSqrtOfMath gives
	/// the distance ahead.
	/// </summary>
	public Vector3 CalcAimPos(Vector3 bulletpos, float gunspeed)
	{
		tempaimpos = Vector3.zero;
		// A unit slower than 1 is treated as stationary, and the aim point is its body.
		if (AIspeed < 1f)
		{
			tempisaim = true;
			tempaimpos = bodyself.position;
		}
		else
		{
			targetDir = bulletpos - bodyself.position;
			angle = Vector3.Angle(targetDir, bodyself.forward);
			distance = targetDir.magnitude;
			a = MyMath.GetPom(gunspeed / AIspeed, 2f);
			b = MyMath.GetRad(distance, angle);
			c = distance * distance;
			d = MyMath.GetDelta(a, b, c);
			tempisaim = (d >= 0f && !float.IsNaN(d) && !float.IsInfinity(d));
			if (tempisaim)
			{
				r = MyMath.GetSqrtOfMath(a, b, d);
				// A negative distance marks the solution invalid. The position is still computed
				// here, but the check below replaces it.
				if (r < 0f)
				{
					tempisaim = false;
				}
				tempaimpos = bodyself.position + bodyself.forward * r;
			}
		}
		// Falls back to the body position when there is no valid solution or the result is exactly
		// the world origin.
		if (tempaimpos == Vector3.zero || !tempisaim)
		{
			tempaimpos = bodyself.position;
		}
		return tempaimpos;
	}
}
