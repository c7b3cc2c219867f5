/*
 * Flies a friendly AI aircraft frame by frame. A takeoff phase first climbs it away from a start
 * point. After that, a state machine of patrol, flyto, fight and avoid picks a destination in
 * curTargetPos and adjusts AIspeed, and movetotarget then steers toward that destination and banks
 * the body. The state methods only choose the point, speed and next state, while movetotarget and
 * youdaodanFire run after them on every airborne frame. Fighting fires pooled bullets from
 * alternating muzzles plus at most one missile per aiming pass, and a 60-second cooldown gates
 * decoy releases against incoming missiles.
 */
using UnityEngine;

public class Fri_plane : Fri_AIController {
    public AIPLANESTATE CurAIState;
    public Vector3 curTargetPos;
    float maxspeed;
    float normalspeed;
    public float machineshotspeed;
    /// <summary>
    /// Units per second squared: fightstate bleeds AIspeed down toward normalspeed at this rate,
    /// and avoidstate raises it toward maxspeed.
    /// </summary>
    float accspeed=20;
    public Transform leftfire;
    public Transform rightfire;

    public int bullet_hurtdamage;
    public int bullet_penetrationVal;
    public int missile_hurtdamage;
    public int missile_penetrationVal;
    public Transform youdaodan_point;
    public Vector3 tempdir;
    public float curangleZ;
    /// <summary>
    /// Largest roll, in degrees, that movetotarget gives bodyself when the target point is well off
    /// to one side.
    /// </summary>
    public float maxangleZ=45;
    public Vector3 patrolpoint;
    public float patroldis;
    Vector3 tempcalpos;
    Vector3 tempcaldir;
    /// <summary>
    /// Kept between getRandomPoint calls, so each new patrol bearing advances from the previous one
    /// instead of restarting at zero.
    /// </summary>
    int calangle;
    bulletmove curbullet;
    missilemove curmissile;
    bool isexplo;
    bool ishaveyoudaodan;
    float timeofyoudao;
    bool havemiss;
    Effectobj tempeffect;
    public Vector3 playeraim;
    bool isleftshot;
    bool haveshotmissile;
    int bulletnum;
    /// <summary>
    /// bulletnum starts at 0 and firing continues while it is &lt;= this limit, so one aiming pass
    /// fires 11 bullets before it must be reset.
    /// </summary>
    int bullet_limit=10;
    /// <summary>
    /// isavoid false makes avoidstate compute a fresh escape point. repatrol true blocks
    /// avoidstate's arrival check until that point exists.
    /// </summary>
    bool isavoid;
    bool repatrol;
    Vector3 inversepos;
    public float rotatediss;
    float curspeed;
    
    public bool istakeoff;
    public float up;
    void Start () {
		init_plane();
	}

    public void init_plane()
    {
        if (!isinit)
        {
            // Starting at 25 makes the first forced retarget come about 5 seconds after a target
            // is acquired, instead of 30.
            targettime = 25;
            m_transform = transform;
            // The spawn position becomes the centre that getRandomPoint circles.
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

    public void init_info(Attribute curatt)
    {
        this.CurAIState = AIPLANESTATE.flyto;
        isdie = false;
        Cur_att = curatt;
        AIspeed = curatt.maxspeed;
        normalspeed = curatt.maxspeed;
        // The integer overload of Random.Range gives a whole number from 160 to 179, the top speed
        // avoidstate accelerates toward.
        maxspeed = Random.Range(160, 180);
        bullet_hurtdamage = curatt.curweapon.machgun;
        bullet_penetrationVal = curatt.curweapon.machgun_pen;
        missile_hurtdamage = curatt.curweapon.missile;
        missile_penetrationVal = curatt.curweapon.missile_pen;
        havemiss = curatt.curweapon.havemiss;
        health_con.set_heal(curatt.curhealatt);

        // Distance-based scaling runs only above MidLowQuality. Otherwise the body is pinned at
        // scale 1, because scaleupdate will not run.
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
    public override void Reset_Fri_AI()
    {
        base.Reset_Fri_AI();
        init_plane();
        // Reapplies the stored attribute, so Cur_att must already have been set by an earlier
        // init_info call.
        init_info(Cur_att);
        changeHP();
    }

	void Update () {
        if (ishavescale)
        {
            scaleupdate();
        }
        if (isdie)
        {
            diedfun();
            diedmove();
        }
        else
        {
            if (!GlobalInf.gameover)
            {
                // During takeoff, targeting and the state machine are skipped until takeoff_update
                // clears istakeoff.
                if (istakeoff == true)
                {
                    takeoff_update();
                }
                else
                {
                    if (targetTra == null)
                    {
                        findTarget();
                    }
                    else
                    {
                        // Forces a retarget every 30 seconds. The return skips movement for that
                        // single frame.
                        targettime += Time.deltaTime;
                        if (targettime > 30)
                        {
                            findTarget();
                            targettime = 0;
                            return;
                        }
                    }
                    if (targetTra != null)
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
                        // Without a target the plane patrols whatever CurAIState holds, and the
                        // state is left unchanged for when a target appears.
                        patrolstate();
                    }
                    movetotarget();
                    youdaodanFire();
                }
                
            }
        }
	}

    public void diedmove()
    {
        m_transform.Translate(0, 0, AIspeed * Time.deltaTime);
        // Positive X pitch points the nose down, so the wreck gradually dives toward 85 degrees
        // while spinning its body 70 degrees per second.
        m_transform.rotation = Quaternion.Lerp(m_transform.rotation, Quaternion.Euler(85, 0, 0), Time.deltaTime * 0.2f);
        bodyself.Rotate(0, 0, Time.deltaTime*70, Space.Self);
        // After 4 seconds of dying, the explosion object is switched off and on to restart it.
        // isexplo keeps this to once per death.
        if(diedtime>4&&isexplo==false)
        {
            isexplo = true;
            if (explosionobj != null)
            {
                UnityVersionUtil.SetActiveRecursive(explosionobj.gameObject, false);
                UnityVersionUtil.SetActiveRecursive(explosionobj.gameObject,true);
            }
        }
    }

    public void youdaodanFire()
    {
        if (havemiss == true)
        {
            if (ishaveyoudaodan == true)
            {
                // Once a decoy has been released, none can be released again for 60 seconds.
                timeofyoudao += Time.deltaTime;
                if (timeofyoudao > 60)
                {
                    ishaveyoudaodan = false;
                    timeofyoudao = 0;
                }
            }
            if ((ismissileaim == true) && (ishaveyoudaodan == false))
            {
                if (curaimmissilelist.Count > 0)
                {
                    for (int i = 0; i < curaimmissilelist.Count; i++)
                    {
                        if (Vector3.Distance(curaimmissilelist[i].m_transform.position, m_transform.position) < 100)
                        {
                            // Random.Range(0, 10) returns 0 to 9, so only 8 or 9 passes, a 20%
                            // chance for each missile closer than 100 units.
                            if (Random.Range(0, 10) > 7)
                            {
                                youdaodanfire();
                                timeofyoudao = 0;
                                ishaveyoudaodan = true;
                            }
                            ismissileaim = false;
                        }
                    }
                }
                else
                {
                    ismissileaim = false;
                }
            }
        }
    }

    public void youdaodanfire()
    {
        tempeffect=EffectPool.instance.GetEffectObj(EFFECTTYPE.youdaodan);
        if (tempeffect != null)
        {
            // Parenting the effect at zero local offset and rotation makes the decoy appear
            // exactly at youdaodan_point and follow it.
            tempeffect.transform.parent=youdaodan_point;
            tempeffect.transform.localPosition = Vector3.zero;
            tempeffect.transform.localRotation = Quaternion.identity;
            tempeffect.showeffect();
        }
       
        // Every missile tracking this plane loses its target and aim flag, and the list is
        // emptied, so one release breaks all current locks.
        for (int i = 0; i < curaimmissilelist.Count; i++)
        {
            curaimmissilelist[i].targetAI = null;
            curaimmissilelist[i].ishaveaim = false;
        }
        curaimmissilelist.Clear();
    }
    public void patrolstate()
    {

        // A new patrol point is chosen once the plane is within AIspeed units of the current one,
        // roughly one second of flight.
        if (Vector3.Distance(m_transform.position, curTargetPos) <= this.AIspeed)
        {
            curTargetPos = getRandomPoint();
            // An altitude outside 450 to 2000 is replaced by a multiple of 200 from 800 to 2000,
            // since Random.Range(4, 11) gives 4 to 10.
            if ((curTargetPos.y < 450) || (curTargetPos.y > 2000))
            {
                curTargetPos.y = Random.Range(4, 11) * 200;
            }
            if (Mathf.Abs(curTargetPos.x - GlobalInf.centerpoint.x) > GlobalInf.flyrange_AI)
            {
                // An X outside the allowed range is replaced by the centre plus -1200 to 1200 in
                // steps of 200. The same rule follows for Z.
                curTargetPos.x = Random.Range(-6, 7) * 200 + GlobalInf.centerpoint.x;
            }
            if (Mathf.Abs(curTargetPos.z - GlobalInf.centerpoint.z) > GlobalInf.flyrange_AI)
            {
                curTargetPos.z = Random.Range(-6, 7) * 200+ GlobalInf.centerpoint.z;
            }
        }
    }

    public Vector3 getRandomPoint()
    {
        tempcaldir = m_transform.position - patrolpoint;
        tempcaldir.y = 0;
        // The bearing advances 45 to 99 degrees per call and wraps at 360. For example, 300 + 80
        // gives 20.
        calangle = (calangle + Random.Range(45, 100)) % 360;
        tempcaldir = new Vector3(Mathf.Cos(calangle * Mathf.Deg2Rad), 0, Mathf.Sin(calangle * Mathf.Deg2Rad));
        // The point lies patroldis from patrolpoint on the side opposite the bearing, with -30 to
        // 29 units of height jitter.
        tempcalpos =patrolpoint+(-tempcaldir)*patroldis+Vector3.up*Random.Range(-30,30);
        return tempcalpos;
    }

    public void flytostate()
    {
        curTargetPos = targetTra.position;
        // Close enough to fight, but the bounds check below runs later and overrides this with
        // avoid when both apply.
        if (Vector3.Distance(m_transform.position, targetTra.position) < (this.FightDistance))
        {
            CurAIState = AIPLANESTATE.fight;
        }

        if ((Mathf.Abs(curTargetPos.x - GlobalInf.centerpoint.x) > GlobalInf.flyrange_AI) || (Mathf.Abs(curTargetPos.z - GlobalInf.centerpoint.z) > GlobalInf.flyrange_AI)||(m_transform.position.y<450))
        {
            // Reset both flags so avoidstate computes a new escape point on its next run.
            CurAIState = AIPLANESTATE.avoid;
            isavoid = false;
            repatrol = true;
        }
    }

    public void fightstate()
    {
        if (AIspeed > normalspeed)
        {
            AIspeed -= Time.deltaTime*accspeed;
        }
        curTargetPos = targetTra.position;
        // Guns fire only while the target is within 10 degrees of the nose. The aim point comes
        // from targetAI.CalcAimPos, given this position and the bullet speed.
        if (Vector3.Angle(m_transform.forward, targetTra.position - m_transform.position) < 10)
        {
            playeraim = targetAI.CalcAimPos(m_transform.position, this.machineshotspeed);
            if (bulletnum <=bullet_limit)
            {
                // Muzzles alternate, but the side flips only when the pool returned a bullet, so
                // an empty pool retries the same side next frame.
                if (isleftshot)
                {
                    curbullet = bulletpool.instance.GetBullet();
                    if (curbullet != null)
                    {
                        curbullet.transform.position = leftfire.position;
                        curbullet.transform.rotation = leftfire.rotation;
                        curbullet.targetAI = null;
                        curbullet.isplayerbullet = true;
                        curbullet.movespeed = machineshotspeed;
                        curbullet.endpos = playeraim;
                        curbullet.shot(bullet_hurtdamage, bullet_penetrationVal, TypeIndex, true);
                        bulletnum++;
                        isleftshot = false;
                    }
                }
                else
                {
                    curbullet = bulletpool.instance.GetBullet();
                    if (curbullet != null)
                    {
                        curbullet.transform.position = rightfire.position;
                        curbullet.transform.rotation = rightfire.rotation;
                        curbullet.targetAI = null;
                        curbullet.isplayerbullet = true;
                        curbullet.movespeed = machineshotspeed;
                        curbullet.endpos = playeraim;
                        curbullet.shot(bullet_hurtdamage, bullet_penetrationVal, TypeIndex, true);
                        bulletnum++;
                        isleftshot = true;
                    }
                }
            }
            if (haveshotmissile == false)
            {
                // The single missile of a pass launches only when the plane is more than 100 units
                // behind the target along the target's forward axis.
                if (targetTra.InverseTransformPoint(m_transform.position).z < -100)
                {
                    curmissile = missilepool.instance.GetMissile();
                    if (curmissile != null)
                    {
                        curmissile.transform.position = leftfire.position;
                        curmissile.transform.rotation = leftfire.rotation;
                        curmissile.targetAI = targetAI;
                        curmissile.targetTra = targetTra;
                        curmissile.isplayerbullet = true;
                        curmissile.shot(missile_hurtdamage, missile_penetrationVal, TypeIndex, AIspeed);
                        haveshotmissile = true;
                    }
                }
            }
        }
        else
        {
            // Losing aim resets the burst count and the missile flag, which re-arms both for the
            // next pass.
            haveshotmissile = false;
            bulletnum = 0;
        }
        // Breaks off when closer than 20% of FightDistance or below 450. For example, with
        // FightDistance 500 that means under 100 units.
        if (Vector3.Distance(m_transform.position, targetTra.position) < (this.FightDistance*0.2f ) || m_transform.position.y < 450)
        {
            CurAIState = AIPLANESTATE.avoid;
            isavoid = false;
            repatrol = true;
        }

        if (Mathf.Abs(curTargetPos.x - GlobalInf.centerpoint.x) > GlobalInf.flyrange_AI || Mathf.Abs(curTargetPos.z - GlobalInf.centerpoint.z) > GlobalInf.flyrange_AI || m_transform.position.y < 450)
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
            AIspeed += Time.deltaTime*accspeed;
        }
        if (isavoid == false)
        {
            // The escape point is computed once per avoid entry, from the signs of this plane's
            // position in the target's frame. For example, a plane right of, above and behind the
            // target gets a point FightDistance to the target's right, 0.2·FightDistance up and
            // 0.2·FightDistance ahead of it.
            inversepos = targetTra.InverseTransformPoint(m_transform.position);
            curTargetPos = targetTra.position + Mathf.Sign(inversepos.x) * targetTra.right * FightDistance*1.0f + Mathf.Sign(inversepos.y) * Vector3.up * FightDistance * 0.2f - Mathf.Sign(inversepos.z) * targetTra.forward * FightDistance * 0.2f;
            // The same altitude and area clamps as patrol keep the escape point inside the play
            // area.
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
        // Reaching the escape point returns to fight. Setting repatrol stops this from firing
        // again until a new point is set.
        if (Vector3.Distance(m_transform.position, curTargetPos) < AIspeed&&repatrol==false)
        {
            CurAIState = AIPLANESTATE.fight;
            repatrol = true;
        }
        // Also returns to fight once more than 1.2·FightDistance from the target, even if the
        // escape point was never reached.
        if (Vector3.Distance(m_transform.position, targetTra.position) > (this.FightDistance * 1.2f))
        {
            CurAIState = AIPLANESTATE.fight;
        }
    }

    public void movetotarget()
    {
        // Moves forward first, then turns toward curTargetPos at a rate of rotatediss·deltaTime.
        // tempdir is that point in the plane's local space.
        m_transform.Translate(0, 0, AIspeed * Time.deltaTime);
        tempdir =m_transform.InverseTransformPoint(curTargetPos);
        m_transform.rotation = Quaternion.Slerp(m_transform.rotation, Quaternion.LookRotation(curTargetPos - m_transform.position), Time.deltaTime*rotatediss);
        curangleZ = bodyself.localEulerAngles.z;
             // Beyond 50 units sideways the bank heads for the full maxangleZ, opposite in sign to
             // x. Within 50 it is proportional: x = 25 with maxangleZ 45 gives -22.5 degrees.
             // LerpAngle handles localEulerAngles wrapping past 360.
             if (Mathf.Abs(tempdir.x) > 50)
            {
                curangleZ = Mathf.LerpAngle(curangleZ, (-tempdir.x) / Mathf.Abs(tempdir.x) * maxangleZ, Time.deltaTime * 2);
            }
            else
            {
                curangleZ = Mathf.LerpAngle(curangleZ, (-tempdir.x) / 50 * maxangleZ, Time.deltaTime * 2);
            }
            bodyself.localRotation = Quaternion.Euler(0, 0, curangleZ);
    }

    public void take_off(Vector3 startpos, Vector3 endpos)
    {
        // Resets stats and health, then places the plane at startpos with zero speed, facing
        // endpos.
        Reset_Fri_AI();
        this.curspeed = 0;
        up = 0;
        m_transform.position=startpos;
        m_transform.rotation=Quaternion.Euler(Vector3.zero);
        m_transform.forward = (endpos - startpos).normalized;
        UnityVersionUtil.SetActiveRecursive(m_transform.gameObject,true);
        istakeoff = true;
        

    }

    public void takeoff_update()
    {
        // Accelerates by 10 per second until reaching AIspeed, then hands control to the state
        // machine. With AIspeed 100, that takes about 10 seconds.
        if (curspeed < AIspeed)
        {
            curspeed += Time.deltaTime * 10f;
        }
        else
        {
            istakeoff = false;
        }

        // The climb starts past half of AIspeed. For example, AIspeed 100 and curspeed 80 give an
        // up speed of (80 - 50)·0.2 = 6 units per second.
        if (curspeed > 0.5f * AIspeed)
        {
            up = (curspeed - 0.5f * AIspeed) * 0.2f;
        }
        m_transform.Translate(0, up * Time.deltaTime, curspeed*Time.deltaTime);
    }

    float dis;
    float scale_ratio;
    public bool ishavescale;
    public void scaleupdate()
    {
        dis = Vector3.Distance(maincam.transform.position, m_transform.position);
        // Distance is capped at half of FightDistance, so scale stops growing there. With
        // FightDistance 1000, the cap is 500 units and the scale is 1.8.
        if (dis > FightDistance * 0.5f)
        {
            dis = FightDistance * 0.5f;
        }
        // Scale stays at 1 until the camera is 100 units away. At 400 units it is 0.8 + 0.8 = 1.6.
        scale_ratio = 0.002f * dis + 0.8f;
        if (scale_ratio < 1)
        {
            scale_ratio = 1f;
        }
        bodyself.transform.localScale = new Vector3(scale_ratio, scale_ratio, scale_ratio);
    }
}
