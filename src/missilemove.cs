/*
 * Drives a homing missile from launch to impact or timeout. shot must be called first: it sets the
 * start speed, caches the transform, resets state and registers a lock on the target fields the
 * caller has already filled. Update accelerates and steers the missile until the target is within
 * 5 units ahead. On timeout it releases the lock, explodes and returns the missile to its pool.
 * FixedUpdate sweeps a ray over the path flown since the last check, applies damage by collider
 * tag and then performs the same release and recycle; player missiles go back to missilepool,
 * others to NPCmissilepool.
 */
using UnityEngine;

/// <summary>
/// 追踪弹飞行运动及命中类
/// </summary>
public class missilemove : BulletController
{

    /// <summary>
    /// 最大速度
    /// </summary>
    private float maxspeed = 400f;
    /// <summary>
    /// 加速度
    /// </summary>
    private float accspeed = 90f;

    /// <summary>
    /// 是否有锁定目标
    /// </summary>
    public bool ishaveaim = false;

    /// <summary>
    /// 绑定锁定目标
    /// </summary>
    public Fri_AIController targetai_fri;


    /// <summary>
    /// 追踪弹尾迹效果物
    /// </summary>
    public TrailRenderer tralline;



    /// <summary>
    /// 判定层
    /// </summary>
    public LayerMask layerMask;
    /// <summary>
    /// 最小检测距离
    /// </summary>
    private float minCheckDis = 1.0f;
    /// <summary>
    /// 前一个位置
    /// </summary>
    Vector3 previousPosition;


    /// <summary>
    /// 检测方向
    /// </summary>
    Vector3 movedir;

    /// <summary>
    /// 检测距离
    /// </summary>
    float movedis;

    /// <summary>
    /// Scratch fields used only by FixedUpdate's hit handling; they hold only the latest hit.
    /// </summary>
    RaycastHit hitInfo;
    AIController curhitAI;
    Fri_AIController fri_curhitai;

    /// <summary>
    /// Effect fetched from EffectPool for explosions; when the pool returns null, no effect plays.
    /// </summary>
    Effectobj tempeffectobj;
 

    void Update()
    {
        // Nothing moves or ages while isshot is false, which is the state after a hit or timeout
        // until the next shot.
        if (isshot)
        {

            //利用Fixupdate物理引擎进行判定

            if (movespeed < maxspeed)//起始速度一定时
            {

                // Acceleration ramps from the 50 set in shot toward 90 at 40 per second, reaching
                // it after about one second. Speed grows by the current acceleration per second
                // until it passes maxspeed 400.
                if (accspeed < 90)
                {
                    accspeed += 40*Time.deltaTime;
                }
                movespeed += accspeed * Time.deltaTime;
            }

            if (tralline != null)
            {
                // Trail length grows from the 0 set in shot by 0.35 seconds per second and stops
                // once it passes 0.7, about two seconds after launch.
                if (tralline.time < 0.7)
                {
                    tralline.time += Time.deltaTime * 0.35f;
                }
            }

            // Moves along the missile's own forward axis; steering below only changes rotation, so
            // motion follows the heading.
            m_transform.Translate(0, 0, movespeed * Time.deltaTime, Space.Self);

            if (isplayerbullet)
            {
                if (targetAI != null)
                {
                    // Turns toward the target body with a lerp factor of 15 times the frame time,
                    // so the turn is gradual rather than instant.
                    m_transform.rotation = Quaternion.Lerp(m_transform.rotation, Quaternion.LookRotation(targetAI.bodyself.position - m_transform.position), Time.deltaTime * 15f);

                    //与目标的距离
                    if (m_transform.InverseTransformPoint(targetAI.bodyself.position).z < 5f)
                    {
                        // Once the target is less than 5 units ahead along the missile's forward
                        // axis, or behind it, the missile gives up the target. Only a missile that
                        // registered a lock in shot releases it, which keeps addmissile and
                        // decaimMissile calls paired.
                        if (ishaveaim)
                        {
                            targetAI.decaimMissile(this);
                        }
                        // Clearing targetAI stops further steering; the missile flies straight
                        // until it hits something or times out.
                        targetAI = null;
                    }
                }
            }
            else//敌人追踪弹
            {
                // Enemy missiles steer toward targetTra, set by the caller. The lock to release is
                // chosen in the same order as in shot: friendly target, then targetAI, otherwise
                // the player.
                if (targetTra != null)
                {
                    m_transform.rotation = Quaternion.Lerp(m_transform.rotation, Quaternion.LookRotation(targetTra.position - m_transform.position), Time.deltaTime * 15f);
                    if (m_transform.InverseTransformPoint(targetTra.position).z < 5f)
                    {
                        if (ishaveaim)
                        {
                            if (targetai_fri != null)
                            {
                                targetai_fri.decaimMissile(this);
                            }
                            else if (targetAI != null)
                            {
                                targetAI.decaimMissile(this);
                            }
                            else//玩家自己
                            {
                                plane_smothfollow.instance.decaimMissile(this);
                            }
                        }
                        targetTra = null;
                    }
                }
            }

            // Lifetime accumulates only while flying; limitedtime bounds how long a missile that
            // never hits stays out.
            shotouttime += Time.deltaTime;
            if (shotouttime >= limitedtime)
            {
                isshot = false;
                shotouttime = 0;

                // On timeout a player missile releases its lock only if it still has a target; one
                // that already passed its target released the lock then.
                if (isplayerbullet)
                {
                    if (ishaveaim && targetAI != null)
                    {
                        targetAI.decaimMissile(this);
                    }
                    if (tralline != null)
                    {
                        tralline.enabled = false;
                    }
                    //围绕玩家生成的子弹回收方式
                    missilepool.instance.RecycleMissile(this);

                }
                else
                {
                    //敌人自己生成的子弹回收方式
                    if (ishaveaim)
                    {
                        if (targetai_fri != null)
                        {
                            targetai_fri.decaimMissile(this);
                        }
                        else if (targetAI != null)
                        {
                            targetAI.decaimMissile(this);
                        }
                        else//玩家
                        {
                            plane_smothfollow.instance.decaimMissile(this);
                        }
                    }
                    // Enemy missiles are returned to NPCmissilepool rather than missilepool.
                    NPCmissilepool.instance.RecycleMissile(this);
                }
                // Targets are cleared after the lock is released, so the pooled missile carries no
                // old target into its next shot.
                targetAI = null;
                targetTra = null;
                targetai_fri = null;


                //播放爆炸效果
                tempeffectobj = EffectPool.instance.GetEffectObj(EFFECTTYPE.missileExplosion);
                // The timeout explosion plays at the missile's own position, without the on-screen
                // check used for hits.
                if (tempeffectobj != null)
                {
                    tempeffectobj.transform.position = m_transform.position;
                    tempeffectobj.showeffect();
                }
            }
        }
    }

    /// <summary>
    /// 发射追踪弹
    /// </summary>
    public void shot(int buldam, int penetraVal, int parentnum, float startspeed)
    {
        // Also caches the transform, so Update and FixedUpdate depend on shot having run first.
        movespeed = startspeed;
        m_transform = transform;

        parent = parentnum;
        // Resetting previousPosition keeps FixedUpdate from sweeping a ray from wherever the
        // missile was before it was pooled.
        previousPosition = m_transform.position;
        hitDamage = buldam;
        penetrationVal = penetraVal;//修改后添加了穿透值

        isshot = true;
        shotouttime = 0;
        ishaveaim = false;
        // Restarts acceleration at 50 so the ramp in Update applies to every launch, not only the
        // first.
        accspeed = 50;

        // Reactivates the pooled object, which missilepool.RecycleMissile deactivates.
        UnityVersionUtil.SetActiveRecursive(gameObject, true);

        if (tralline != null)
        {
            // Below MediumQuality the trail is not enabled here; Update still lengthens its time
            // if the component exists.
            if (GlobalInf.CurrentQuality >= GlobalInf.AppQuality.MediumQuality)
            {
                tralline.enabled = true;
                tralline.time = 0.0f;
            }
        }
        // The target fields must be assigned before shot is called; shot only reads them to decide
        // which lock to register.
        if (isplayerbullet)
        {
            if (targetAI != null)
            {
                // A player missile only registers a lock on fighter targets; on others ishaveaim
                // stays false.
                if (targetAI.ai_type == AI_TYPE.aiplane)
                {
                    ishaveaim = true;
                    targetAI.addmissile(this);
                    targetAI.ismissileaim = true;
                }
            }
        }
        else//敌人追踪弹，有的追踪玩家，有的追踪友军,有的攻击所有人
        {
            // Friendly targets are locked only when they are planes, while any targetAI is locked
            // whatever its type. With neither set, the missile locks the player and raises the
            // warning through UIController.
            if (targetai_fri != null)
            {
                if (targetai_fri.fri_type == AI_TYPE.aiplane)
                {
                    ishaveaim = true;
                    targetai_fri.addmissile(this);
                    targetai_fri.ismissileaim = true;
                }
            }
            else if (targetAI != null)
            {
                ishaveaim = true;
                targetAI.addmissile(this);
                targetAI.ismissileaim = true;
            }
            else//玩家飞机
            {
                ishaveaim = true;
                plane_smothfollow.instance.addaimMissile(this);
                UIController.instance.planeisaim(true);
            }
        }
    }


    /// <summary>
    /// 物理引擎，处理碰撞
    /// </summary>
    private void FixedUpdate()
    {
        // A check runs only once the missile has moved at least minCheckDis (1 unit) from
        // previousPosition. Shorter steps add up, because previousPosition stays put until then.
        // At 400 units per second, a 0.02 second gap covers 8 units.
        if (isshot)
        {
            movedis = Vector3.Distance(previousPosition, m_transform.position);
            if (movedis >= minCheckDis)
            {
                movedir = (m_transform.position - previousPosition).normalized;
                // The ray covers exactly the segment flown since the last check, so a fast missile
                // is tested against everything in between. layerMask limits what counts as a hit.
                if (Physics.Raycast(previousPosition, movedir, out hitInfo, movedis, layerMask.value))
                {

                    tempeffectobj = null;
                    if (isplayerbullet)
                    {
                        // Player missiles damage enemy planes through AI_plane on the hit object,
                        // and ships and buildings through a component on the collider's parent.
                        // Any other tag in the mask still ends the missile without damage.
                        switch (hitInfo.collider.gameObject.tag)
                        {
                            case "AIPlane":
                                curhitAI = hitInfo.transform.GetComponent<AI_plane>();
                                if (curhitAI != null)
                                {
                                    curhitAI.GetDamage(hitDamage,penetrationVal, parent);
                                }
                                break;
                            case "ship":
                                curhitAI = hitInfo.transform.parent.GetComponent<ShipController>();
                                if (curhitAI != null)
                                {
                                    curhitAI.GetDamage(hitDamage, penetrationVal, parent);
                                }
                                break;
                            case "buildingai":
                                curhitAI = hitInfo.transform.parent.GetComponent<BuildingAIController>();
                                if (curhitAI != null)
                                {
                                    curhitAI.GetDamage(hitDamage, penetrationVal, parent);
                                }
                                break;
                        }
                        //播放爆炸效果
                        if (InviewPos(hitInfo.point))
                        {
                            tempeffectobj = EffectPool.instance.GetEffectObj(EFFECTTYPE.missileExplosion);
                            if (tempeffectobj != null)
                            {
                                tempeffectobj.transform.position = hitInfo.point;
                                tempeffectobj.showeffect();
                            }
                        }

                        //检测结束..............

                        isshot = false;
                        shotouttime = 0;
                        // Only targetAI needs releasing here, since a player missile locks nothing
                        // else in shot.
                        if (ishaveaim)
                        {
                            if (targetAI != null)
                            {
                                targetAI.decaimMissile(this);
                            }
                        }

                        targetAI = null;
                        targetTra = null;
                        targetai_fri = null;

                        if (tralline != null)
                        {
                            tralline.enabled = false;
                        }

                        missilepool.instance.RecycleMissile(this);
                    }
                    else//敌人生成，寿命预期后命中
                    {
                        // Enemy missiles damage the player and friendly units, and hit enemy AI
                        // planes only when GlobalInf.isInternalInjury is set.
                        switch (hitInfo.collider.gameObject.tag)
                        {
                            case "Player":
                                plane_smothfollow.instance.getdamage(hitDamage, penetrationVal, parent, false);
                                break;
                            case "friplane":
                                fri_curhitai = hitInfo.transform.GetComponent<Fri_plane>();
                                if (fri_curhitai != null)
                                {
                                    fri_curhitai.GetDamage(hitDamage, penetrationVal, parent);
                                }
                                break;
                            case "friship":
                                fri_curhitai = hitInfo.transform.parent.GetComponent<Fri_ship>();
                                if (fri_curhitai != null)
                                {
                                    fri_curhitai.GetDamage(hitDamage, penetrationVal, parent);
                                }
                                break;
                            case "fribuilding":
                                fri_curhitai = hitInfo.transform.parent.GetComponent<Fri_building>();
                                if (fri_curhitai != null)
                                {
                                    fri_curhitai.GetDamage(hitDamage, penetrationVal, parent);
                                }
                                break;
                            case "AIPlane":
                                if (GlobalInf.isInternalInjury)//如果开启的队友伤害
                                {
                                    curhitAI = hitInfo.transform.GetComponent<AI_plane>();
                                    if (curhitAI != null)
                                    {
                                        curhitAI.GetDamage(hitDamage,penetrationVal, parent);
                                    }
                                }
                                break;
                        }

                        //播放爆炸效果

                        if (InviewPos(hitInfo.point))
                        {
                            tempeffectobj = EffectPool.instance.GetEffectObj(EFFECTTYPE.missileExplosion);
                            if (tempeffectobj != null)
                            {
                                tempeffectobj.transform.position = hitInfo.point;
                                tempeffectobj.showeffect();
                            }
                        }

                        //检测结束..............

                        isshot = false;
                        shotouttime = 0;
                        // Same release order as in shot: friendly target first, then targetAI,
                        // otherwise the player.
                        if (ishaveaim)
                        {
                            if (targetai_fri != null)
                            {
                                targetai_fri.decaimMissile(this);
                            }
                            else if (targetAI != null)
                            {
                                targetAI.decaimMissile(this);
                            }
                            else//玩家自己
                            {
                                plane_smothfollow.instance.decaimMissile(this);
                            }
                        }

                        targetAI = null;
                        targetTra = null;
                        targetai_fri = null;

                        NPCmissilepool.instance.RecycleMissile(this);
                    }

                }
                // Updated after every sweep, hit or not, so the next sweep starts where this one
                // ended.
                previousPosition = m_transform.position;
            }
        }
    }
}
