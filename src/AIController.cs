/*
 * Runs one AI unit (plane, ship, building and similar types) in combat and keeps its HUD in sync.
 * findTarget chooses a unit from AIPool or FriendPool, or the player plane, depending on
 * GlobalInf.isInternalInjury. GetDamage applies hits through health_con; on a kill it reports to
 * the matching pool, takes explosion and smoke effects from EffectPool and plays a sound. diedfun
 * later returns those effects and deactivates the object. The show methods project bodyself
 * through maincam to place HP bars, frames, arrows and aim markers in UIController slots keyed by
 * TypeIndex, and CalcAim and CalcAimPos solve a quadratic for a point along the unit's forward
 * line.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIController : MonoBehaviour {
    /// <summary>
    /// Set once, when health_con reports the killing hit in GetDamage; while it is true, GetDamage
    /// ignores all further hits.
    /// </summary>
    public bool isdie;

    public AI_TYPE ai_type;

    public Transform bodyself;

    public bool ismissileaim;

    public Transform m_transform;

    public float AIspeed;

    public Transform targetTrans;

    public Fri_AIController targetFri;

    public float targettime;

    public AIController targetAI;

    /// <summary>
    /// Projectile speed that CalcAim divides by AIspeed; it is hidden from the Inspector, so code
    /// must set it.
    /// </summary>
    [HideInInspector]
    public float playerbulletspeed;

    [HideInInspector]
    public bool isaim;

    /// <summary>
    /// Point written by CalcAim and converted to screen space by showAim_ai.
    /// </summary>
    [HideInInspector]
    public Vector3 aimpos;
    /// <summary>
    /// Position CalcAim measures against; when it is null, CalcAim falls back to bodyself.position.
    /// </summary>
    [HideInInspector]
    public Transform playertra;

    private Vector3 targetDir;
    private float angle;

    //距离，米
    private float distance;

    //一元二次方程的a
    private float a;

    //同上，b
    private float b;

    //同上，c
    private float c;

    //求解根的判别式Δ
    private float d;

    //计算出来的根
    private float r;

    public Attribute Cur_att;

    public HealthController health_con;

    public float FightDistance;

    public Camera maincam;

    /// <summary>
    /// Slot for this unit's HP bar, name, arrow and frame in UIController; it is also passed when
    /// the death is reported.
    /// </summary>
    public int TypeIndex;
    public int minimapindex;

    private Vector3 curscreenpos;

    public bool isinit;

    /// <summary>
    /// Missiles currently aimed at this unit; addmissile appends one, and decaimMissile removes one
    /// and clears its ishaveaim.
    /// </summary>
    public List<missilemove> curaimmissilelist = new List<missilemove>();

    public Effectobj lowhpsmoke;

    public Effectobj explosionobj;

    public Transform effectpoint;

    /// <summary>
    /// Seconds accumulated by diedfun after death; reset to zero when the effects are returned.
    /// </summary>
    public float diedtime;

    public FightInfo fightinfo;

    private Vector3 UIscreenpos;

    /// <summary>
    /// Pixel inset that keeps off-screen arrows clear of the screen edge; showHPanddir recomputes
    /// it before scaling on every call, so the scaling does not compound across frames.
    /// </summary>
    private float dirflagoffset;

    private float scale_rate;

    /// <summary>
    /// aiplane and aiship kills have their own counters; building, aibunker, aihgtw, aiboss and
    /// smallbuild all add to killnum_build. Any other type changes nothing.
    /// </summary>
    public void change_fightinfo(AI_TYPE diedtype)
    {
        switch (diedtype)
        {
            case AI_TYPE.aiplane:
                fightinfo.killnum_plane += 1;
                break;
            case AI_TYPE.aiship:
                fightinfo.killnum_ship += 1;
                break;
            case AI_TYPE.building:
                fightinfo.killnum_build += 1;
                break;
            case AI_TYPE.aibunker:
                fightinfo.killnum_build += 1;
                break;
            case AI_TYPE.aihgtw:
                fightinfo.killnum_build += 1;
                break;
            case AI_TYPE.aiboss:
                fightinfo.killnum_build += 1;
                break;
            case AI_TYPE.smallbuild:
                fightinfo.killnum_build += 1;
                break;
        }
    }
    /// <summary>
    /// Empty here; subclasses may override it to restore their own state.
    /// </summary>
    public virtual void Reset_AI()
    {

    }

    /// <summary>
    /// Sets targetTrans, plus targetAI or targetFri, according to GlobalInf.isInternalInjury; on
    /// game over targetTrans becomes null.
    /// </summary>
    public void findTarget()
    {
        if (GlobalInf.isInternalInjury)
        {
            targetAI = AIPool.instance.calaitarget(m_transform.position, true, TypeIndex, true);

            // On game over, targetAI keeps whatever calaitarget returned; only targetTrans is
            // cleared.
            if (GlobalInf.gameover)
            {
                targetTrans = null;
            }
            else if (targetAI != null)
            {
                // Random.Range with int bounds excludes the upper bound, giving 0..9. Values 0..5
                // send the unit after the player plane six times in ten even when an AI target was
                // found, and targetAI is then cleared.
                if (UnityEngine.Random.Range(0, 10) <= 5)
                {
                    targetTrans = plane_smothfollow.instance.plane_body;
                    targetAI = null;
                }
                else
                {
                    targetTrans = targetAI.m_transform;
                }
            }
            else
            {
                targetTrans = plane_smothfollow.instance.plane_body;
            }
        }
        else
        {
            // Only aiplane units pass true to calfirhttarget.
            if (ai_type == AI_TYPE.aiplane)
            {
                targetFri = FriendPool.instance.calfirhttarget(m_transform.position, true);
            }
            else
            {
                targetFri = FriendPool.instance.calfirhttarget(m_transform.position, false);
            }

            if (GlobalInf.gameover)
            {
                targetTrans = null;
            }
            else if (targetFri == null)
            {
                targetTrans = plane_smothfollow.instance.plane_body;
            }
            else if (UnityEngine.Random.Range(0, 10) < 2)
            {
                targetTrans = plane_smothfollow.instance.plane_body;
                targetFri = null;
            }
            else
            {
                targetTrans = targetFri.m_transform;
            }
        }
    }

    /// <summary>
    /// Sends a hit of MaxHP, with penetration equal to ArmorVal and parent -2, through GetDamage,
    /// so the result is handled by the same bookkeeping, effects and sound as combat damage.
    /// </summary>
    public void Setdied()
    {
        GetDamage(health_con.MaxHP, health_con.ArmorVal, -2, false);
    }

    /// <summary>
    /// Does nothing once isdie is set. When health_con.getDamage returns true, the unit is marked
    /// dead, isinit is cleared, fightinfo.diednum grows, the kill is reported with parent, and the
    /// explosion and sound start. The low-HP smoke check and HP refresh run on every hit, including
    /// the killing one.
    /// </summary>
    public void GetDamage(int hurt, int pene, int parent, bool isbullet = true)
    {
        if(!isdie)
        {
            if (health_con.getDamage(hurt, pene))
            {
                isinit = false;
                isdie = true;
                fightinfo.diednum += 1;


                // Reports to AIPool in isInternalInjury mode and to FriendPool otherwise, the same
                // split findTarget uses.
                if (GlobalInf.isInternalInjury)
                {
                    AIPool.instance.check_fightinfo(this.ai_type, parent, TypeIndex);
                }
                else
                {
                    FriendPool.instance.check_fightinfo(this.ai_type, parent, TypeIndex);
                }

                // Fetched at most once per life; aihgtw and aibunker have no case here, so
                // explosionobj stays null for them.
                if (explosionobj == null)
                {
                    switch (ai_type)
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
                        // Parenting to effectpoint with zero local offset and rotation makes the
                        // effect follow the dying unit.
                        explosionobj.transform.parent = effectpoint;
                        explosionobj.transform.localPosition = Vector3.zero;
                        explosionobj.transform.localRotation = Quaternion.Euler(Vector3.zero);
                        if(!UnityVersionUtil.IsActive(explosionobj.gameObject))
                        {
                            UnityVersionUtil.SetActiveRecursive(explosionobj.gameObject,true);
                        }
                    }
                }

                // The distance to the player plane is passed along with the sound; aibunker and
                // aihgtw play nothing here.
                switch (ai_type)
                {
                    case AI_TYPE.aiplane:
                        AudioController.instance.play(AudioType.planeExplosion, Vector3.Distance(this.m_transform.position, PlaneMoveController.instance.m_transform.position));
                        break;
                    case AI_TYPE.aiship:
                        AudioController.instance.play(AudioType.ShipExplosion, Vector3.Distance(this.m_transform.position, PlaneMoveController.instance.m_transform.position));
                        break;
                    case AI_TYPE.aiboss:
                        AudioController.instance.play(AudioType.BuildExplosion, Vector3.Distance(this.m_transform.position, PlaneMoveController.instance.m_transform.position));
                        break;
                    case AI_TYPE.building:
                        AudioController.instance.play(AudioType.BuildExplosion, Vector3.Distance(this.m_transform.position, PlaneMoveController.instance.m_transform.position));
                        break;
                    case AI_TYPE.smallbuild:
                        AudioController.instance.play(AudioType.BuildExplosion, Vector3.Distance(this.m_transform.position, PlaneMoveController.instance.m_transform.position));
                        break;
                }
            }

            // Smoke is attached once, the first time check_lowhp holds; only aiplane, aiship,
            // aihgtw and building have a smoke type.
            if (health_con.check_lowhp() && lowhpsmoke == null)
            {
                switch (ai_type)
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
    /// It adds Time.deltaTime, so it is meant to run once per frame after death. After more than 5
    /// s it returns each effect to EffectPool under the same type it was taken with, then
    /// deactivates the whole object.
    /// </summary>
    public void diedfun()
    {
        diedtime += Time.deltaTime;

        if(diedtime > 5f)
        {
            diedtime = 0f;
            if (lowhpsmoke != null)
            {
                switch (ai_type)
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
                switch (ai_type)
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
            // Cleared so the next life fetches fresh effects instead of holding references already
            // returned to the pool.
            lowhpsmoke = null;
            explosionobj = null;
            UnityVersionUtil.SetActiveRecursive(this.gameObject, false);
        }
    }

    /// <summary>
    /// Sends the current and maximum HP for this unit's TypeIndex slot.
    /// </summary>
    public void changeHP()
    {
        UIController.instance.changeHP(TypeIndex, health_con.CurrentHP, health_con.MaxHP);
    }

    public void addmissile(missilemove mis)
    {
        curaimmissilelist.Add(mis);
    }

    public void decaimMissile(missilemove mis)
    {
        curaimmissilelist.RemoveAt(curaimmissilelist.IndexOf(mis));
        mis.ishaveaim = false;
    }

    /// <summary>
    /// Recomputes the aim point and shows the marker at its screen position, tagged with ai_type;
    /// the marker is hidden when CalcAim found no solution.
    /// </summary>
    public void showAim_ai()
    {
        CalcAim();

        if(isaim)
        {
            UIController.instance.setAIaim(maincam.WorldToScreenPoint(aimpos), true, ai_type);
        }
        else
        {
            UIController.instance.setAIaim(Vector3.zero, false, AI_TYPE.aiplane);
        }
    }

    public void showMissileAI_yellow()
    {
        curscreenpos = maincam.WorldToScreenPoint(bodyself.position);

        // A point counts as visible only when it lies strictly inside the screen rectangle with
        // positive z, that is, in front of the camera.
        if (curscreenpos.x > 0 && curscreenpos.y > 0 && curscreenpos.x < Screen.width && curscreenpos.y < Screen.height && curscreenpos.z > 0)
        {
            //在视野内 显示框
            UIController.instance.missileframe_yellow(maincam.WorldToScreenPoint(bodyself.position), TypeIndex, true);
        }
        else
        {
            //在视野外 不显示

            UIController.instance.missileframe_yellow(Vector3.zero, TypeIndex, false);
        }
    }

    /// <summary>
    /// On screen, shows the HP bar, plus the name for aiplane in challenge mode, and hides the
    /// arrow. Off screen, hides the bar and name and pins a direction arrow to an edge, sized by
    /// distance.
    /// </summary>
    public void showHPanddir()
    {
        dirflagoffset = 32 * GlobalInf.ratioReltoUI;

        curscreenpos = maincam.WorldToScreenPoint(bodyself.position);

        if (curscreenpos.x > 0 && curscreenpos.y > 0 && curscreenpos.x < Screen.width && curscreenpos.y < Screen.height && curscreenpos.z > 0)
        {
            //在视野内 显示血条

            if (GlobalInf.gamemode == TASKMODE.chanllenge && ai_type == AI_TYPE.aiplane)
            {
                UIController.instance.ai_nameshow(curscreenpos, TypeIndex, true);
            }
            UIController.instance.ai_showHP(curscreenpos, TypeIndex, true);

            UIController.instance.ai_dirshow(Vector3.zero, TypeIndex, false, 0.6f, AI_TYPE.aiplane);
        }
        else
        {
            //在视野外 显示箭头
            scale_rate = (FightDistance - Vector3.Distance(bodyself.position, maincam.transform.position)) / FightDistance + 0.4f;
            if (scale_rate < 0.4f)
            {
                scale_rate = 0.4f;
            }
            if (scale_rate > 0.6f)
            {
                scale_rate = 0.6f;
            }

            // With ratioReltoUI 1 and a rate of 0.5, the inset becomes 32 * 0.5 = 16 pixels.
            dirflagoffset *= scale_rate;
            if (GlobalInf.gamemode == TASKMODE.chanllenge && ai_type == AI_TYPE.aiplane)
            {
                UIController.instance.ai_nameshow(Vector3.zero, TypeIndex, false);
            }
            UIController.instance.ai_showHP(Vector3.zero, TypeIndex, false);

            // In front of the camera, each coordinate outside the screen is clamped to the inset
            // edge; for example x = -250 becomes dirflagoffset, while an in-range y is kept.
            if (curscreenpos.z > 0)
            {
                UIscreenpos = curscreenpos;
                if (UIscreenpos.x < 0)
                {
                    UIscreenpos.x = dirflagoffset;
                }

                if (UIscreenpos.x > Screen.width)
                {
                    UIscreenpos.x = Screen.width - dirflagoffset;
                }

                if (UIscreenpos.y < 0)
                {
                    UIscreenpos.y = dirflagoffset;
                }

                if (UIscreenpos.y > Screen.height)
                {
                    UIscreenpos.y = Screen.height - dirflagoffset;
                }

                UIController.instance.ai_dirshow(UIscreenpos, TypeIndex, true, scale_rate, ai_type);
            }
            else
            {
                UIscreenpos = curscreenpos;

                // Points behind the camera project mirrored, so both coordinates are reflected
                // through the screen size before placement.
                UIscreenpos.x = Screen.width - UIscreenpos.x;
                UIscreenpos.y = Screen.height - UIscreenpos.y;

                // For a point behind the camera, the arrow always sits on the left or right edge,
                // chosen by whether the unit lies to the camera's right (positive local x).
                if (maincam.transform.InverseTransformPoint(bodyself.position).x > 0)
                {
                    UIscreenpos.x = Screen.width - dirflagoffset;

                    if (UIscreenpos.y < 0)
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

                    if (UIscreenpos.y < 0)
                    {
                        UIscreenpos.y = dirflagoffset;
                    }

                    if (UIscreenpos.y > Screen.height)
                    {
                        UIscreenpos.y = Screen.height - dirflagoffset;
                    }
                }


                UIController.instance.ai_dirshow(UIscreenpos, TypeIndex, true, scale_rate, ai_type);
            }
        }
    }

    /// <summary>
    /// Hides the name (challenge-mode planes only), the HP bar and the arrow for this slot.
    /// </summary>
    public void disappearhp_dir()
    {
        if (GlobalInf.gamemode == TASKMODE.chanllenge && ai_type == AI_TYPE.aiplane)
        {
            UIController.instance.ai_nameshow(Vector3.zero, TypeIndex, false);
        }
        UIController.instance.ai_showHP(Vector3.zero, TypeIndex, false);
        UIController.instance.ai_dirshow(Vector3.zero, TypeIndex, false, 0.6f, AI_TYPE.aiplane);
    }

    /// <summary>
    /// Same call as minimapflag_dis except for the last argument, which is false here and true
    /// there.
    /// </summary>
    public void minimapflag()
    {
        minimapcontroller.instance.show_flag(ai_type, this.m_transform.position, this.m_transform.eulerAngles.y, minimapindex, false);
    }

    public void minimapflag_dis()
    {
        minimapcontroller.instance.show_flag(ai_type, this.m_transform.position, this.m_transform.eulerAngles.y, minimapindex, true);
    }

    /// <summary>
    /// Shows the target frame only while bodyself passes the same on-screen test the HP bar uses.
    /// </summary>
    public void showframe()
    {
        curscreenpos = maincam.WorldToScreenPoint(bodyself.position);

        if (curscreenpos.x > 0 && curscreenpos.y > 0 && curscreenpos.x < Screen.width && curscreenpos.y < Screen.height && curscreenpos.z > 0)
        {
            //在视野内 显示框
            UIController.instance.ai_frameshow(curscreenpos, TypeIndex, true, ai_type);
        }
        else
        {
            //在视野外 不显示

            UIController.instance.ai_frameshow(Vector3.zero, TypeIndex, false, AI_TYPE.aiplane);
        }
    }

    public void disappearframe()
    {
        UIController.instance.ai_frameshow(Vector3.zero, TypeIndex, false, AI_TYPE.aiplane);
    }
    /// <summary>
    /// 计算偏移量
    /// </summary>
    public Vector3 CalcAim()
    {
        aimpos = Vector3.zero;
        if (AIspeed < 10 || playertra == null)
        {
            isaim = true;
            aimpos = bodyself.position;
        }
        else
        {
            targetDir = playertra.position - bodyself.position;
            angle = Vector3.Angle(targetDir, bodyself.forward);
            distance = targetDir.magnitude;

            //求方程
            a = MyMath.GetPom(playerbulletspeed / AIspeed, 2f);
            b = MyMath.GetRad(distance, angle);
            // Example: a distance of 300 gives c = 90000.
            c = distance * distance;

            d = MyMath.GetDelta(a, b, c);

            // d >= 0 already fails for NaN; the extra checks also reject infinity.
            isaim = (d >= 0 && (!float.IsNaN(d)) && (!float.IsInfinity(d)));
            if (isaim)
            {
                r = MyMath.GetSqrtOfMath(a, b, d);

                // A negative root still sets aimpos, but the false isaim then replaces it with
                // bodyself.position below.
                if (r < 0)
                {
                    isaim = false;
                }
                aimpos = bodyself.position + bodyself.forward * r;
            }

            // Also falls back when the computed point is exactly the world origin.
            if (aimpos == Vector3.zero || (!isaim))
            {
                aimpos = bodyself.position;
            }
        }
        return aimpos;
    }

    private Vector3 tempaimpos;
    private bool tempisaim;

    /// <summary>
    /// Same solution for a caller-given bullet origin and speed, with a lower speed cutoff of 1.
    /// Results go to tempaimpos and tempisaim, leaving aimpos and isaim alone, though targetDir,
    /// angle, distance and a through r are shared and overwritten.
    /// </summary>
    public Vector3 CalcAimPos(Vector3 bulletpos, float gunspeed)
    {
        tempaimpos = Vector3.zero;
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

            //求方程
            a = MyMath.GetPom(gunspeed / AIspeed, 2f);
            b = MyMath.GetRad(distance, angle);
            c = distance * distance;

            d = MyMath.GetDelta(a, b, c);

            tempisaim = (d >= 0 && (!float.IsNaN(d)) && (!float.IsInfinity(d)));
            if (tempisaim)
            {
                r = MyMath.GetSqrtOfMath(a, b, d);

                if (r < 0)
                {
                    tempisaim = false;
                }
                tempaimpos = bodyself.position + bodyself.forward * r;
            }

        }

        // Runs for both branches; in the slow branch tempaimpos already equals bodyself.position
        // unless that is the origin.
        if (tempaimpos == Vector3.zero || (!tempisaim))
        {
            tempaimpos = bodyself.position;
        }
        return tempaimpos;
    }

}
