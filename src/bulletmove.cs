/*
 * Flies a pooled machine-gun round forward each frame. On each physics step it raycasts from the
 * round's previous position to its current one, so a fast round cannot skip a collider between
 * steps. shot sets up and aims the round. The first hit deals damage according to the hit object's
 * tag, and recycle hands the round back to bulletpool, which also happens once limitedtime runs
 * out.
 */
using UnityEngine;

/// <summary>
/// 机炮子弹 flight and hit: flies straight, toward targetAI's lead point or toward endpos, and hits
/// through a raycast along the way it moved, as missilemove does.
/// </summary>
public class bulletmove : BulletController
{
	/// <summary>
	/// 判定层
	/// </summary>
	public LayerMask layerMask;

	Vector3 previousPosition;
	RaycastHit hitInfo;
	AIController curhitAI;
	Fri_AIController fri_curhitai;

	//玩家的子弹追着瞄准的敌机, 友军和敌人的子弹飞向endpos
	public void shot(int buldam, int penetraVal, int parentnum, bool isfriend = false)
	{
		m_transform = transform;
		parent = parentnum;
		hitDamage = buldam;
		penetrationVal = penetraVal;
		if (targetAI != null)
		{
			// The lead point is worked out from the muzzle position and this round's own speed.
			endpos = targetAI.CalcAimPos(m_transform.position, movespeed);
		}
		// A player round with no target is not turned and keeps the facing it was spawned with.
		if (targetAI != null || isfriend || !isplayerbullet)
		{
			m_transform.LookAt(endpos);
		}
		// This is reset so the first ray starts at the muzzle, not where the pooled round was last
		// recycled.
		previousPosition = m_transform.position;
		shotouttime = 0;
		isshot = true;
		UnityVersionUtil.SetActiveRecursive(gameObject, true);
	}

	void Update()
	{
		if (isshot)
		{
			m_transform.Translate(0, 0, movespeed * Time.deltaTime, Space.Self);
			shotouttime += Time.deltaTime;
			if (shotouttime >= limitedtime)
			{
				recycle();
			}
		}
	}

	void FixedUpdate()
	{
		if (isshot)
		{
			float movedis = Vector3.Distance(previousPosition, m_transform.position);
			// A step with no movement casts no ray; the ray is only as long as the distance moved
			// since the last step.
			if (movedis > 0 && Physics.Raycast(previousPosition, m_transform.position - previousPosition, out hitInfo, movedis, layerMask.value))
			{
				// Player rounds damage only enemy AI; ships and buildings take their component
				// from the hit collider's parent.
				if (isplayerbullet)
				{
					switch (hitInfo.collider.gameObject.tag)
					{
						case "AIPlane":
							curhitAI = hitInfo.transform.GetComponent<AI_plane>();
							break;
						case "ship":
							curhitAI = hitInfo.transform.parent.GetComponent<ShipController>();
							break;
						case "buildingai":
							curhitAI = hitInfo.transform.parent.GetComponent<BuildingAIController>();
							break;
						default:
							curhitAI = null;
							break;
					}
					if (curhitAI != null)
					{
						curhitAI.GetDamage(hitDamage, penetrationVal, parent);
					}
				}
				else
				{
					// Other rounds hit the player and friendly units, and hit enemy planes only
					// while GlobalInf.isInternalInjury is set.
					fri_curhitai = null;
					switch (hitInfo.collider.gameObject.tag)
					{
						case "Player":
							plane_smothfollow.instance.getdamage(hitDamage, penetrationVal, parent, true);
							break;
						case "friplane":
							fri_curhitai = hitInfo.transform.GetComponent<Fri_plane>();
							break;
						case "friship":
							fri_curhitai = hitInfo.transform.parent.GetComponent<Fri_ship>();
							break;
						case "fribuilding":
							fri_curhitai = hitInfo.transform.parent.GetComponent<Fri_building>();
							break;
						case "AIPlane":
							//自相残杀
							if (GlobalInf.isInternalInjury)
							{
								curhitAI = hitInfo.transform.GetComponent<AI_plane>();
								if (curhitAI != null)
								{
									curhitAI.GetDamage(hitDamage, penetrationVal, parent);
								}
							}
							break;
					}
					if (fri_curhitai != null)
					{
						fri_curhitai.GetDamage(hitDamage, penetrationVal, parent);
					}
				}
				// Any hit on the mask recycles the round, even on a tag that takes no damage; the
				// return skips the previousPosition update.
				recycle();
				return;
			}
			previousPosition = m_transform.position;
		}
	}

	void recycle()
	{
		isshot = false;
		shotouttime = 0;
		// The target is cleared so that a reused round does not lead an old target.
		targetAI = null;
		bulletpool.instance.RecycleBullet(this);
	}
}
