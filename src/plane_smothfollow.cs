/*
 * Keeps the visible player aircraft trailing a movement target, animates its tail and wing
 * surfaces from joystick or tilt input, fires guns and missiles, and runs the damage, death and
 * respawn sequence. init_plane must run first: it sets m_Transform, the camera cull distances, the
 * singleton and the weapon stats that LateUpdate and the firing methods read. Each LateUpdate
 * either plays the death sequence through diedfun and diedmove, or follows the target, animates
 * the surfaces, fires whatever the flags ask for and eases the speed effects and field of view.
 * getdamage sets isdied and takes pooled explosion and smoke effects, which diedfun or
 * Reset_posrot hand back to the pool. One isleftfire flag picks the muzzle side for the gun, the
 * untargeted guided missile and the single missile alike.
 */
using System.Collections.Generic;
using UnityEngine;

public class plane_smothfollow:MonoBehaviour{

    /// <summary>
    /// Static handle. Only the first init_plane call sets it, because that call checks for null
    /// first. OnDestroy clears it.
    /// </summary>
    public static plane_smothfollow instance = null;
    public HealthController PlayerHealth = null;
    /// <summary>
    /// Set by getdamage when PlayerHealth.getDamage returns true. While it is set, LateUpdate runs
    /// only the death sequence. init_plane and Reset_posrot clear it.
    /// </summary>
    public bool isdied = false;

    /// <summary>
    /// Transform of PlaneMoveController, assigned in Start. followmove eases this object toward its
    /// position and rotation.
    /// </summary>
    public Transform target = null;
    /// <summary>
    /// Local pose that plane_body is snapped to on Start and on reset, and eased toward every frame
    /// in followmove.
    /// </summary>
    public Transform bodypoint = null;
    /// <summary>
    /// Missiles registered through addaimMissile and removed through decaimMissile. youdaodanfire
    /// clears their aim and empties the list.
    /// </summary>
    public List<missilemove> curMissileAimlist = new List<missilemove>();

    public Transform m_Transform = null;
    public Camera mainCam = null;                //主摄像机  
    public Camera nearCam = null;
    public CamMove cam_move = null;
    /// <summary>
    /// Multiplied by Time.deltaTime to form a Lerp fraction. For example, 6 at 60 fps closes about
    /// a tenth of the remaining gap each frame.
    /// </summary>
    public float posDamping;                     //速度  
    /// <summary>
    /// Used the same way as posDamping, but for the Slerp-free Quaternion.Lerp on rotation.
    /// </summary>
    public float rotationDamping;                //角度速度 

    #region 机身动画
    public Transform plane_body = null;
    public Transform leftblank = null;
    public Transform rightblank = null;
    public Transform leftempennage = null;
    public Transform rightempennage = null;
    /// <summary>
    /// Tail deflection in degrees at full axis input. An axis value of 0.5 with an angle of 20 aims
    /// at -10 degrees.
    /// </summary>
    public float empennage_angle = 0;
    private float empennage_curangle = 0;
    /// <summary>
    /// Wing surface deflection at full axis input. The left surface gets the negated value and the
    /// right one the positive value.
    /// </summary>
    public float flank_angle = 0;
    private float flank_curangle_left = 0;
    private float flank_curangle_right = 0;
    #endregion

    #region 枪口
    public Transform left_fire = null;
    public Transform right_fire = null;
    #endregion

    #region 导弹
    public Transform left_missile = null;
    public Transform right_missile = null;
    #endregion

    #region 疲劳特效
    public Transform left_jet = null;
    public Transform right_jet = null;
    #endregion

    #region 诱导弹
    public Transform youdaodan_point = null;
    #endregion

    public GameObject speedsmoke = null;

    /// <summary>
    /// Copied into each player bullet's movespeed in machineBullet.
    /// </summary>
    public float machinespeed;          //机炮射速 全局
    /// <summary>
    /// Copied into every missile's movespeed, for both the guided and the single missile.
    /// </summary>
    public float guidemissilespeed;     //导弹射速 全局

    /// <summary>
    /// Polled every LateUpdate. While it is true, one bullet fires per frame. The J key has the
    /// same effect.
    /// </summary>
    public bool machinegunFlag;         //机枪开火标志
    /// <summary>
    /// Read together with havemissileshotduo, so holding it fires one volley per press.
    /// </summary>
    public bool guidedmissileFlag;      //导弹开火标志
    /// <summary>
    /// Read together with havemissileshot, so holding it fires one missile per press.
    /// </summary>
    public bool singlemissileFlag;      //追踪弹开火标志
    public bool accflag;                //加速标志
    public bool decflag;                //减速标志
    /// <summary>
    /// Passed to AIPool.initinfo in init_plane.
    /// </summary>
    public float fightdistance;         //战斗距离


    private bulletmove curbullet = null;
    private missilemove curmissile = null;
    /// <summary>
    /// Assigned to every bullet's targetAI when it fires.
    /// </summary>
    public AIController curAI = null;
    /// <summary>
    /// Damage and penetration values set by init_player. The bullet pair feeds machineBullet, the
    /// missile pair feeds singleMissileShot and the duo pair feeds missileShotduo.
    /// </summary>
    public int bullet_hurtdamage = 0;
    public int bullet_penetrationVal = 0;
    public int missile_hurtdamage = 0;
    public int missile_penetrationVal = 0;
    public int missile_duo_hurt = 0;
    public int missile_duo_pen = 0;

    /// <summary>
    /// Targets for missileShotduo, which launches one missile per entry.
    /// </summary>
    public List<AIController> curAIList;
    /// <summary>
    /// Target handed to the missile fired by singleMissileShot. It may be null.
    /// </summary>
    public AIController missileCurAi = null;

    /// <summary>
    /// Pooled effects owned by this object while the player is damaged or dead. A null value means
    /// none is attached. getdamage only takes a new one when the field is null.
    /// </summary>
    public Effectobj lowhpsmoke = null;
    public Effectobj explosionobj = null;
    public Transform effectpoint = null;
    /// <summary>
    /// Seconds since death, accumulated by diedfun. diedmove replays the explosion once after 3 s,
    /// and diedfun hides the body after 4 s.
    /// </summary>
    public float diedtime = 0f;

    public FightInfo fightinfo = null;

    /// <summary>
    /// Best streak of aircraft kills. On each death getdamage copies curconti here if it is larger,
    /// then resets curconti.
    /// </summary>
    public int contikill = 0;
    /// <summary>
    /// Current aircraft-kill streak. change_fightinfo raises it only for AI_TYPE.aiplane.
    /// </summary>
    private int curconti = 0;

    /// <summary>
    /// Latch set on the first frame singlemissileFlag is true. LateUpdate clears it when the flag
    /// drops, which allows the next shot.
    /// </summary>
    private bool havemissileshot = false; //单枚导弹发射标志
    /// <summary>
    /// Same latch for guidedmissileFlag and missileShotduo.
    /// </summary>
    private bool havemissileshotduo = false; //复杂导弹发射标志

    public GameObject speedeffect = null;//速度特效

    private bool isexplo = false;
    /// <summary>
    /// One entry per Unity layer, 32 in all. Layers left at 0 fall back to the camera's far clip
    /// plane.
    /// </summary>
    float[] camculldistance = new float[32];

    /// <summary>
    /// Copies bodypoint's pose onto plane_body at once, so the first follow frame starts aligned
    /// instead of easing in. It also hides the speed smoke at startup.
    /// </summary>
    void Start()
    {
        target = PlaneMoveController.instance.transform;
        bodypoint = PlaneMoveController.instance.bodypoint;

        plane_body.localPosition = bodypoint.localPosition;
        plane_body.localRotation = bodypoint.localRotation;

        if(UnityVersionUtil.IsActive(speedsmoke))
        {
            UnityVersionUtil.SetActiveRecursive(speedsmoke, false);
        }

        contikill = 0;
        curconti = 0;
    }

    /// <summary>
    /// Parents the given effect to the main camera at its origin. From then on LateUpdate slides
    /// its local position between nearpos and farpos.
    /// </summary>
    public void set_speedeffect(GameObject spobj)
    {
        speedeffect = spobj;

        speedeffect.transform.parent = mainCam.transform;
        speedeffect.transform.localPosition = Vector3.zero;
        speedeffect.transform.localRotation = Quaternion.Euler(Vector3.zero);
    }
    /// <summary>
    /// Snaps the speed effect back to the camera origin. getdamage calls it on a non-crash death.
    /// It needs set_speedeffect to have been called first.
    /// </summary>
    public void set_speedpos()
    {
        speedeffect.transform.localPosition = Vector3.zero;
        speedeffect.transform.localRotation = Quaternion.Euler(Vector3.zero);
    }


    /// <summary>
    /// Layers 11 to 18 get fixed cull distances, with 4000 on layer 12 and 5000 on layer 16, and
    /// the array is then assigned to the camera.
    /// </summary>
    public void init_plane()
    {
        camculldistance[11] = 3000;
        camculldistance[12] = 4000;
        camculldistance[13] = 3000;
        camculldistance[14] = 3000;
        camculldistance[15] = 3000;
        camculldistance[16] = 5000;
        camculldistance[17] = 3000;
        camculldistance[18] = 3000;

        mainCam.layerCullDistances = camculldistance;

        m_Transform = transform;

        if (instance == null)
        {
            instance = this;
        }

        // Turns off both muzzle flashes so LateUpdate's IsActive checks start from the off state.
        initObj();

        isdied = false;
        // Dropping the effect references lets a new death or low-health state take fresh effects
        // from the pool.
        explosionobj = null;
        lowhpsmoke = null;

        iscrash_collision = false;
        isexplo = false;

        // AIPool and the minimap receive plane_body, the visible body, rather than this follow
        // transform.
        AIPool.instance.initinfo(fightdistance, plane_body);
        minimapcontroller.instance.initinfo(plane_body);
        init_player(GlobalInf.CurPlayerAtt.curweapon, GlobalInf.CurPlayerAtt.curheal);
    }

    /// <summary>
    /// Loads health and picks weapon values. When GlobalInf.gamefirst is true, fixed values apply:
    /// bullets 40/20, missile 620/20, duo missile 0/0, whatever curweapon holds. The weapon UI
    /// still gets curweapon in both cases.
    /// </summary>
    public void init_player(player_weapon curweapon, heal_att curheal)
    {
        PlayerHealth.set_heal(curheal);
        if (GlobalInf.gamefirst)
        {
            bullet_hurtdamage = 40;//制作引导数值
            bullet_penetrationVal = 20;
            missile_hurtdamage = 620;
            missile_penetrationVal = 20;

            missile_duo_hurt = 0;
            missile_duo_pen = 0;
        }
        else
        {
            bullet_hurtdamage = curweapon.machgun;
            bullet_penetrationVal = curweapon.machgun_pen;
            missile_hurtdamage = curweapon.missile;
            missile_penetrationVal = curweapon.missile_pen;

            missile_duo_hurt = curweapon.missile_duo;
            missile_duo_pen = curweapon.missile_duo_pen;
        }
        UIController.instance.weaponUIcon.initinfo(curweapon);
    }


    /// <summary>
    /// Brings the player back after death. It resets the movement controller first so that
    /// bodypoint holds the new pose, then snaps the body, returns the effects to the pool, clears
    /// the crash and explosion flags, and resets the camera, health and HP bar. Last, it shows the
    /// body again, which diedfun had hidden.
    /// </summary>
    public void Reset_posrot()
    {
        PlaneMoveController.instance.reset_pos();

        plane_body.localPosition = bodypoint.localPosition;
        plane_body.localRotation = bodypoint.localRotation;

        isdied = false;

        if(lowhpsmoke != null)
        {
            EffectPool.instance.RecycleEffect(EFFECTTYPE.lowhpsmoke, lowhpsmoke);
        }
        if(explosionobj != null)
        {
            EffectPool.instance.RecycleEffect(EFFECTTYPE.diedexplosion, explosionobj);
        }

        // Nulling after recycling is needed because getdamage and the low-health check only take
        // new effects when these fields are null.
        explosionobj = null;
        lowhpsmoke = null;

        iscrash_collision = false;
        isexplo = false;

        cam_move.reset();
        PlayerHealth.resetheal();
        UIController.instance.change_playerHP(PlayerHealth.CurrentHP, PlayerHealth.MaxHP, false);
        UnityVersionUtil.SetActiveRecursive(plane_body.gameObject,true);
        UIController.instance.shakeui.stopshake();
    }

    /// <summary>
    /// Returns this player's stats with plane index -1, the same value this class passes as the
    /// shooter id in every shot call.
    /// </summary>
    public planefightinfo GetPlayerFightinfo()
    {
        planefightinfo info = new planefightinfo();
        info.planeindex = -1;
        info.selfinfo = this.fightinfo;

        return info;
    }

    /// <summary>
    /// Counts a kill by type. Only aircraft kills extend the streak. Buildings, bunkers, aihgtw,
    /// bosses and small buildings all add to killnum_build. Types not listed here change nothing.
    /// </summary>
    public void change_fightinfo(AI_TYPE diedtype)
    {
        switch(diedtype)
        {
            case AI_TYPE.aiplane:
                this.fightinfo.killnum_plane++;
                curconti++;
                break;
            case AI_TYPE.aiship:
                
                this.fightinfo.killnum_ship++;
                break;
            case AI_TYPE.building:
                this.fightinfo.killnum_build++;
                break;
            case AI_TYPE.aibunker:
                this.fightinfo.killnum_build++;
                break;
            case AI_TYPE.aihgtw:
                this.fightinfo.killnum_build++;
                break;
            case AI_TYPE.aiboss:
                this.fightinfo.killnum_build++;
                break;
            case AI_TYPE.smallbuild:
                this.fightinfo.killnum_build++;
                break;
        }

    }

    /// <summary>
    /// Hits are ignored once dead or after game over. parent identifies the shooter; -2 comes from
    /// crashcollision. The hit sound, HP bar and low-health smoke run on every accepted hit,
    /// including the fatal one.
    /// </summary>
    public 	void getdamage(int hurt,int pene,int parent,bool isbullet)
	{
        if (!isdied)
        {
            if (!GlobalInf.gameover)
            {
                if (PlayerHealth.getDamage(hurt, pene))
                {
                    fightinfo.diednum++;
                    // Reports the kill to AIPool, with parent as the killer and AI_TYPE.aiplane as
                    // the victim type.
                    AIPool.instance.check_fightinfo(AI_TYPE.aiplane, parent, -1);

                    // The revive prompt appears only in level mode and only when
                    // GlobalInf.gamefirst is false.
                    if(GlobalInf.gamemode == TASKMODE.level && GlobalInf.gamefirst== false)
                    {
                        GameUIController.instance.enable_reliveui();
                    }
                    // On a crash, diedmove hands the camera to cam_move.diedmove, so the camera's
                    // own death flag and the speed-effect snap are skipped here.
                    if(!iscrash_collision)
                    {
                        cam_move.isdied = true;
                        set_speedpos();
                    }
                    
                    isdied = true;
                    diedtime = 0;
                    // Keeps the best streak before resetting. For example, a streak of 5 with a
                    // record of 3 makes the record 5.
                    if(curconti > contikill)
                    {
                        contikill = curconti;
                    }
                    curconti = 0;
                    if(explosionobj == null)
                    {
                        explosionobj = EffectPool.instance.GetEffectObj(EFFECTTYPE.diedexplosion);
                        if(explosionobj != null)
                        {
                            explosionobj.transform.parent = effectpoint;
                            // A crash places the explosion at crashpoint, 10 units behind the
                            // plane. Any other death centres it on effectpoint.
                            if(parent == -2)
                            {
                                explosionobj.transform.position = crashpoint;
                            }
                            else
                            {
                                explosionobj.transform.localPosition = Vector3.zero;
                            }
                            
                            // Pooled effects may come back inactive, so they are switched on here.
                            if(!UnityVersionUtil.IsActive(explosionobj.gameObject))
                            {
                                UnityVersionUtil.SetActiveRecursive(explosionobj.gameObject,true);
                            }
                        }      
                    }
                    AudioController.instance.stop(AudioType.Gun);
                    AudioController.instance.play(AudioType.playerExplosion);
                }
                // A crash passes false, so it plays the missile-hit sound.
                if (isbullet)
                {
                    AudioController.instance.play(AudioType.BulletHit);
                }
                else
                {
                    AudioController.instance.play(AudioType.MissileHit);
                }
                
                UIController.instance.change_playerHP(PlayerHealth.CurrentHP, PlayerHealth.MaxHP,isbullet);
                // The smoke is attached only once. The null check stops later low-health hits from
                // stacking extra effects.
                if (PlayerHealth.check_lowhp() && lowhpsmoke == null)
                {
                    lowhpsmoke = EffectPool.instance.GetEffectObj(EFFECTTYPE.lowhpsmoke);
                    if(lowhpsmoke != null)
                    {
                        lowhpsmoke.transform.parent = effectpoint;
                        lowhpsmoke.transform.localPosition = Vector3.zero;
                        
                        if(!UnityVersionUtil.IsActive(lowhpsmoke.gameObject))
                        {
                            UnityVersionUtil.SetActiveRecursive(lowhpsmoke.gameObject,true);
                        }
                    }  
                }
            }
		}
	}

    void OnDestroy()
    {
        if (instance != null)
        {
            instance = null;
        }
    }

    public void initObj()
    {
        UnityVersionUtil.SetActiveRecursive(left_fire.gameObject,false);
        UnityVersionUtil.SetActiveRecursive(right_fire.gameObject,false);
     
    }

    /// <summary>
    /// Counts up while dead. Once diedtime passes 4 s, about 241 frames at 60 fps, it returns both
    /// effects to the pool and hides the body. diedtime then restarts from 0, and later passes find
    /// the fields already null.
    /// </summary>
    public void diedfun()
    {
        diedtime += Time.deltaTime;
        if(diedtime > 4f)
        {
            diedtime = 0f;
            if(lowhpsmoke != null)
            {
                EffectPool.instance.RecycleEffect(EFFECTTYPE.lowhpsmoke,lowhpsmoke);
            }
            if(explosionobj != null)
            {
                EffectPool.instance.RecycleEffect(EFFECTTYPE.diedexplosion,explosionobj);
            }
            
            lowhpsmoke = null;
            explosionobj = null;
            
            UnityVersionUtil.SetActiveRecursive(plane_body.gameObject,false);     
        }
    }

    /// <summary>
    /// Set by crashcollision before it applies damage. getdamage and diedmove branch on it.
    /// init_plane and Reset_posrot clear it.
    /// </summary>
    bool iscrash_collision = false;
    /// <summary>
    /// After a crash only the camera moves. Otherwise the body keeps flying forward at the current
    /// speed and slowly noses toward a world pitch of 85°, at 0.2·deltaTime per frame, about 0.3%
    /// at 60 fps. After 3 s it restarts the explosion once by toggling it off and on, and isexplo
    /// stops it repeating.
    /// </summary>
    public void diedmove()
    {
              
        if(iscrash_collision)
        {
            cam_move.diedmove();
        }
        else
        {
            plane_body.transform.Translate(0, 0, Time.deltaTime * PlaneMoveController.instance.speed);
            plane_body.rotation = Quaternion.Lerp(plane_body.rotation,Quaternion.Euler(85,0,0),Time.deltaTime * 0.2f);
            if(diedtime > 3f && !isexplo)
            {                
                isexplo = true;
                if(explosionobj != null)
                {
                    
                    UnityVersionUtil.SetActiveRecursive(explosionobj.gameObject,false);
                    UnityVersionUtil.SetActiveRecursive(explosionobj.gameObject,true);        
                            
                }
                
            }
        }
    }
    

    /// <summary>
    /// The float cast avoids integer division. For example, 250 / 1000 gives 0.25.
    /// </summary>
    public float GetHPpercent()
    {
        return (float)PlayerHealth.CurrentHP / PlayerHealth.MaxHP;
    }

    /// <summary>
    /// In button mode pitch comes from joystickAxis.y; otherwise it comes from the tilt value
    /// gravityAxis.x. Input below 0.1 counts as neutral and eases back to 0 at half the rate.
    /// LerpAngle handles localEulerAngles wrapping into 0–360. Both tail surfaces get the same
    /// angle, and only leftempennage is null-checked.
    /// </summary>
    public void rotate_empennage_android()
    {
        if(leftempennage == null)
        {
            return;
        }
        if(GlobalInf.PlaneCtrlType == PLANECTRLTYPE.BUTTON)
        {
            if(Mathf.Abs(Joystick.joystickAxis.y) >= 0.1f)
            {
                empennage_curangle = Mathf.LerpAngle(leftempennage.localEulerAngles.x,(- Joystick.joystickAxis.y) * empennage_angle,Time.deltaTime * 4f);
                
            }
            else
            {
                empennage_curangle = Mathf.LerpAngle(leftempennage.localEulerAngles.x,0,Time.deltaTime * 2f);
            }
        }
        else
        {
            if(Mathf.Abs(Joystick.gravityAxis.x) >= 0.1f)
            {
                empennage_curangle = Mathf.LerpAngle(leftempennage.localEulerAngles.x,(- Joystick.gravityAxis.x) * empennage_angle,Time.deltaTime * 4f);
                
            }
            else
            {
                empennage_curangle = Mathf.LerpAngle(leftempennage.localEulerAngles.x,0,Time.deltaTime * 2f);
            }
        }

        leftempennage.localRotation = Quaternion.Euler(empennage_curangle,0,0);
        rightempennage.localRotation = Quaternion.Euler(empennage_curangle,0,0);
    }

    /// <summary>
    /// Roll input moves the two wing surfaces in opposite directions, from joystickAxis.x in button
    /// mode or gravityAxis.y otherwise, with the same 0.1 dead zone. Only the x angle is driven; y
    /// and z are kept. rightblank is optional.
    /// </summary>
    public void rotate_flank_android()
    {
        if(leftblank == null)
        {
            return;
        }
        if(GlobalInf.PlaneCtrlType == PLANECTRLTYPE.BUTTON)
        {
            if(Mathf.Abs(Joystick.joystickAxis.x) >= 0.1f)
            {
                flank_curangle_left = Mathf.LerpAngle(leftblank.localEulerAngles.x,(- Joystick.joystickAxis.x) * flank_angle,Time.deltaTime * 4f);
                
                if(rightblank != null)
                {
                    flank_curangle_right = Mathf.LerpAngle(rightblank.localEulerAngles.x,Joystick.joystickAxis.x * flank_angle,Time.deltaTime * 4f);
                    
                }
            }
            else
            {
                flank_curangle_left = Mathf.LerpAngle(leftblank.localEulerAngles.x,0,Time.deltaTime * 2f);
                if(rightblank != null)
                {
                    flank_curangle_right = Mathf.LerpAngle(rightblank.localEulerAngles.x,0,Time.deltaTime * 2f);
                }
            }
        }
        else
        {
            if(Mathf.Abs(Joystick.gravityAxis.y) >= 0.1f)
            {
                flank_curangle_left = Mathf.LerpAngle(leftblank.localEulerAngles.x,(- Joystick.gravityAxis.y) * flank_angle,Time.deltaTime * 4f);
                if(rightblank != null)
                {
                    flank_curangle_right = Mathf.LerpAngle(rightblank.localEulerAngles.x,Joystick.gravityAxis.y * flank_angle,Time.deltaTime * 4f);
                    
                }
            }
            else
            {
                flank_curangle_left = Mathf.LerpAngle(leftblank.localEulerAngles.x,0,Time.deltaTime * 2f);
                if(rightblank != null)
                {
                    flank_curangle_right = Mathf.LerpAngle(rightblank.localEulerAngles.x,0,Time.deltaTime * 2f);
                }
            }
        }
        

        leftblank.localRotation = Quaternion.Euler(flank_curangle_left,leftblank.localEulerAngles.y,leftblank.localEulerAngles.z);
        if(rightblank != null)
        {
            rightblank.localRotation = Quaternion.Euler(flank_curangle_right,rightblank.localEulerAngles.y,rightblank.localEulerAngles.z);
        }
    }

    /// <summary>
    /// LateUpdate runs after every Update, so following reads this frame's target pose. When dead,
    /// only the death sequence runs. After game over nothing runs. groundtrigger.triggered blocks
    /// firing and the speed-smoke and jet section, but not the field-of-view section below.
    /// </summary>
    void LateUpdate()
    {
        if(isdied)
        {
            diedfun();
            diedmove();
            
            return;
        }

        if(GlobalInf.gameover)
        {
            return;
        }
        
        followmove();
        rotate_empennage_android();
        rotate_flank_android();

        if(!groundtrigger.triggered)
        {
            // The crosshair shows only when the camera sits behind this transform (negative local
            // z). It marks a point 180 units ahead of the body.
            Vector3 v = m_Transform.InverseTransformPoint(mainCam.transform.position);
            if(v.z < 0)
            {
                UIController.instance.SetPlayerAim(mainCam.WorldToScreenPoint(plane_body.position + plane_body.forward * 180f),true);
            }
            else
            {
                UIController.instance.SetPlayerAim(Vector3.zero,false);
            }
            
            if (machinegunFlag || Input.GetKey(KeyCode.J))
            {
                if(!UnityVersionUtil.IsActive(left_fire.gameObject))
                {
                    UnityVersionUtil.SetActiveRecursive(left_fire.gameObject,true);
                    UnityVersionUtil.SetActiveRecursive(right_fire.gameObject,true);
                }
                machineBullet();
            }
            else
            {
                // When not firing, gun audio is stopped every frame and the muzzle flashes are
                // hidden.
                AudioController.instance.stop(AudioType.Gun);
                if(UnityVersionUtil.IsActive(left_fire.gameObject))
                {
                    UnityVersionUtil.SetActiveRecursive(left_fire.gameObject,false);
                    UnityVersionUtil.SetActiveRecursive(right_fire.gameObject,false);

                }
            }

            if(guidedmissileFlag)
            {
                missileShotduo();
            }
            else
            {
                // Releasing the button clears the latch, so the next press fires again.
                havemissileshotduo = false;
            }

            if(singlemissileFlag)
            {
                singleMissileShot();
            }
            else
            {
                havemissileshot = false;
            }

            // A speed above 120 also counts as boosting for the smoke and jet flame, while the
            // field-of-view block below checks only accflag and Z.
            if (accflag || Input.GetKey(KeyCode.Z) || PlaneMoveController.instance.speed > 120)
            {//加速缩放,特效切换

                Vector3 pos = m_Transform.position;
                // Speed smoke appears only above 500 units of height and only when
                // GlobalInf.ishavespeedsmoke allows it.
                if(pos.y > 500 && GlobalInf.ishavespeedsmoke)
                {
                    if(!UnityVersionUtil.IsActive(speedsmoke))
                    {
                        UnityVersionUtil.SetActiveRecursive(speedsmoke,true);
                    }
                }
                else
                {
                    if(UnityVersionUtil.IsActive(speedsmoke))
                    {
                        UnityVersionUtil.SetActiveRecursive(speedsmoke,false);
                    }
                }

                if(GlobalInf.CurrentQuality > GlobalInf.AppQuality.LowQuality)
                {
                    // Jet flames stretch in z toward 1.3 by deltaTime per frame, and only above
                    // low quality.
                    left_jet.localScale = new Vector3(1,1,Mathf.Lerp(left_jet.localScale.z, 1.3f, Time.deltaTime));
                    if(right_jet != null)
                    {
                        right_jet.localScale = new Vector3(1,1,Mathf.Lerp(left_jet.localScale.z, 1.3f, Time.deltaTime));
                    }
                }
                

            }
            else
            {
                if(UnityVersionUtil.IsActive(speedsmoke))
                {
                    UnityVersionUtil.SetActiveRecursive(speedsmoke,false);
                }

                if(GlobalInf.CurrentQuality > GlobalInf.AppQuality.LowQuality)
                {
                    left_jet.localScale = new Vector3(1,1,Mathf.Lerp(left_jet.localScale.z, 1f, Time.deltaTime));
                    if(right_jet != null)
                    {
                        right_jet.localScale = new Vector3(1,1,Mathf.Lerp(left_jet.localScale.z, 1f, Time.deltaTime));
                    }
                }
                
            }
        }
        // While boosting, the speed effect moves to farpos if the plane is above 200 and faster
        // than 140, and to nearpos otherwise.
        if (accflag || Input.GetKey(KeyCode.Z))
        {//加速缩放

            if(speedeffect != null)
            {
                Vector3 pos = m_Transform.position;
                if (pos.y > 200f && PlaneMoveController.instance.speed > 140f)
                {
                    speedeffect.transform.localPosition = Vector3.Lerp(speedeffect.transform.localPosition, farpos, Time.deltaTime * 1f);
                }
                else
                {
                    speedeffect.transform.localPosition = Vector3.Lerp(speedeffect.transform.localPosition, nearpos, Time.deltaTime * 1f);
                }
            }

            if (PlaneMoveController.instance.speed > 140f)
            {
                AudioController.instance.setpitch_acc();
            }

            // Eases toward 75 at 0.4·deltaTime. At 60 fps, going from 60 adds about 0.1° in the
            // first frame. The near camera copies the value so both views match.
            mainCam.fieldOfView = Mathf.Lerp(mainCam.fieldOfView, 75, 0.4f * Time.deltaTime);
            nearCam.fieldOfView = mainCam.fieldOfView;

        }
        else
        {
            if(speedeffect != null)
            {
                speedeffect.transform.localPosition = Vector3.Lerp(speedeffect.transform.localPosition, nearpos, Time.deltaTime * 1f);

            }
            
            // Returns to 60 at half the widening rate.
            mainCam.fieldOfView = Mathf.Lerp(mainCam.fieldOfView, 60, 0.2f * Time.deltaTime);
            nearCam.fieldOfView = mainCam.fieldOfView;

            if (PlaneMoveController.instance.speed > 140f)
            {
                AudioController.instance.setpitch_dec();

            }

        }
    } 

   
    /// <summary>
    /// Local offsets of the speed effect under the main camera. farpos pushes it 4.5 units forward.
    /// </summary>
    private Vector3 nearpos = Vector3.zero;
    private Vector3 farpos = new Vector3(0, 0, 4.5f);

    /// <summary>
    /// Shared by machineBullet, the untargeted branch of missileShotduo and singleMissileShot, so
    /// firing one weapon shifts the starting side of the others.
    /// </summary>
    private bool isleftfire = false;

    /// <summary>
    /// Fires one bullet per call, so while the gun is held the fire rate follows the frame rate.
    /// The bullet spawns 15 units ahead of the muzzle. If the pool returns nothing, no sound plays
    /// and the side does not flip.
    /// </summary>
    public void machineBullet()
    {
        if (isleftfire)
        {
            curbullet = bulletpool.instance.GetplayerBullet();
            if (curbullet != null)
            {
                AudioController.instance.play(AudioType.Gun);
                curbullet.transform.position = left_fire.position + left_fire.forward * 15f;
                curbullet.transform.rotation = left_fire.rotation;
                curbullet.targetAI = curAI;
                curbullet.isplayerbullet = true;
                curbullet.movespeed = machinespeed;

                curbullet.shot(bullet_hurtdamage, bullet_penetrationVal,-1);
                UIController.instance.showbulletnum(1);
                isleftfire = false;
            }
            
        }
        else
        {
            curbullet = bulletpool.instance.GetplayerBullet();
            if (curbullet != null)
            {
                AudioController.instance.play(AudioType.Gun);
                curbullet.transform.position = right_fire.position + right_fire.forward * 15f;
                curbullet.transform.rotation = right_fire.rotation;
                curbullet.targetAI = curAI;
                curbullet.isplayerbullet = true;
                curbullet.movespeed = machinespeed;
                curbullet.shot(bullet_hurtdamage, bullet_penetrationVal,-1);
                UIController.instance.showbulletnum(1);
                isleftfire = true;
            }
        }
    }

    /// <summary>
    /// Fires one volley per press. With targets, it launches one guided missile per entry in
    /// curAIList, from the left pod when the target's local x is 0 or less and from the right
    /// otherwise. For example, targets at x = -5, 0 and 8 use left, left and right. The loop stops
    /// at the first entry for which the UI missile count is 0 or the pool is empty.
    /// </summary>
    public void missileShotduo()
    {
        if(!havemissileshotduo)
        {
            havemissileshotduo = true;

            if (curAIList.Count > 0)
            {
                for(int i = 0;i < curAIList.Count;i++)
                {
                    if(m_Transform.InverseTransformPoint(curAIList[i].m_transform.position).x <= 0)
                    {
                        if (UIController.instance.weaponUIcon.cur_missile > 0)
                        {
                            curmissile = missilepool.instance.GetMissileduo();
                        }
                        else
                        {
                            curmissile = null;
                        }

                        if (curmissile == null)
                        {
                            break;
                        }

                        AudioController.instance.play(AudioType.Missile);

                        curmissile.transform.position = left_missile.position;
                        curmissile.transform.rotation = left_missile.rotation;

                        curmissile.targetAI = curAIList[i];
                        curmissile.isplayerbullet = true;
                        curmissile.movespeed = guidemissilespeed;

                        curmissile.shot(missile_duo_hurt,missile_duo_pen, -1,PlaneMoveController.instance.speed);
                        UIController.instance.showbulletnum(2);
                    }
                    else
                    {
                        if (UIController.instance.weaponUIcon.cur_missile > 0)
                        {
                            curmissile = missilepool.instance.GetMissileduo();
                        }
                        else
                        {
                            curmissile = null;
                        }

                        if (curmissile == null)
                        {
                            break;
                        }

                        AudioController.instance.play(AudioType.Missile);

                        curmissile.transform.position = right_missile.position;
                        curmissile.transform.rotation = right_missile.rotation;

                        curmissile.targetAI = curAIList[i];
                        curmissile.isplayerbullet = true;
                        curmissile.movespeed = guidemissilespeed;

                        curmissile.shot(missile_duo_hurt, missile_duo_pen,-1, PlaneMoveController.instance.speed);
                        UIController.instance.showbulletnum(2);
                    }
                }
                
            }
                
            else
            {
                if (isleftfire)
                {
                    if (UIController.instance.weaponUIcon.cur_missile > 0)
                    {
                        curmissile = missilepool.instance.GetMissileduo();
                    }
                    else
                    {
                        curmissile = null;
                    }

                    if (curmissile != null)
                    {
                        AudioController.instance.play(AudioType.Missile);

                        curmissile.transform.position = left_missile.position;                     
                        curmissile.transform.rotation = left_missile.rotation;

                        curmissile.targetAI = null;
                        curmissile.isplayerbullet = true;
                        curmissile.movespeed = guidemissilespeed;

                        curmissile.shot(missile_duo_hurt, missile_duo_pen, -1, PlaneMoveController.instance.speed);
                        UIController.instance.showbulletnum(2);
                                            
                        isleftfire = false;
                    }
                    
                }
                else
                {
                    if (UIController.instance.weaponUIcon.cur_missile > 0)
                    {
                        curmissile = missilepool.instance.GetMissileduo();
                    }
                    else
                    {
                        curmissile = null;
                    }

                    if (curmissile != null)
                    {
                        AudioController.instance.play(AudioType.Missile);

                        curmissile.transform.position = right_missile.position;
                        curmissile.transform.rotation = right_missile.rotation;

                        curmissile.targetAI = null;
                        curmissile.isplayerbullet = true;
                        curmissile.movespeed = guidemissilespeed;

                        curmissile.shot(missile_duo_hurt,missile_duo_pen, -1,PlaneMoveController.instance.speed);
                        UIController.instance.showbulletnum(2);
                                            
                        isleftfire = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fires one missile per press at missileCurAi from alternating sides. It does not check
    /// weaponUIcon.cur_missile; it fires only when GetMissile returns an object.
    /// </summary>
    public void singleMissileShot()
    {
        if (!havemissileshot)
        {
            havemissileshot = true;           
            curmissile = missilepool.instance.GetMissile();

            if (curmissile != null)
            {
                AudioController.instance.play(AudioType.Missile);

                if (isleftfire)
                {
                    curmissile.transform.position = left_missile.position;                   
                    curmissile.transform.rotation = left_missile.rotation;

                    curmissile.targetAI = missileCurAi;
                    curmissile.isplayerbullet = true;
                    curmissile.movespeed = guidemissilespeed;

                    curmissile.shot(missile_hurtdamage, missile_penetrationVal, -1, PlaneMoveController.instance.speed);

                    isleftfire = false;
                }
                else
                {
                    curmissile.transform.position = right_missile.position;
                    curmissile.transform.rotation = right_missile.rotation;

                    curmissile.targetAI = missileCurAi;
                    curmissile.isplayerbullet = true;
                    curmissile.movespeed = guidemissilespeed;

                    curmissile.shot(missile_hurtdamage, missile_penetrationVal, -1, PlaneMoveController.instance.speed);

                    isleftfire = true;
                }
                UIController.instance.showbulletnum(3);
            }
        }
    }

    private Effectobj tempeffect = null;
    /// <summary>
    /// Shows the effect at youdaodan_point when the pool has one. Whether or not it does, every
    /// missile aimed at the player loses its target and aim flag, the list is emptied and the UI
    /// aim warning is turned off.
    /// </summary>
    public void youdaodanfire()
    {
        tempeffect = EffectPool.instance.GetEffectObj(EFFECTTYPE.youdaodan);
        if (tempeffect != null)
        {
            
            tempeffect.transform.parent = youdaodan_point;
            tempeffect.transform.localPosition = Vector3.zero;
            tempeffect.transform.localRotation = Quaternion.identity;
            tempeffect.showeffect();
            UIController.instance.showbulletnum(4);
        }

        for (int i = 0; i < curMissileAimlist.Count;i++)
        {
            curMissileAimlist[i].targetTra = null;
            curMissileAimlist[i].ishaveaim = false;
        }
        curMissileAimlist.Clear();
        UIController.instance.planeisaim(false);
    }

    private float playerspeed = 0f;

    /// <summary>
    /// Outputs of playerAim. isaim reports whether a usable r was found, and aimpos is the returned
    /// point.
    /// </summary>
    public bool isaim = false;
    public Vector3 aimpos = Vector3.zero;
    Vector3 targetDir = Vector3.zero;
    float angle = 0;
    float distance = 0;
    float a = 0;
    float b = 0;
    float c = 0;
    float d = 0;
    float r = 0;

    /// <summary>
    /// Adds no duplicate check, so a missile added twice appears twice.
    /// </summary>
    public void addaimMissile(missilemove mis)
    {
        curMissileAimlist.Add(mis);
    }

    /// <summary>
    /// Removes the first match and clears the missile's aim flag. The UI warning turns off once the
    /// list is empty.
    /// </summary>
    public void decaimMissile(missilemove mis)
    {
        int index = curMissileAimlist.IndexOf(mis);

        curMissileAimlist.RemoveAt(index);

        mis.ishaveaim = false;

        if(curMissileAimlist.Count == 0)
        {
            UIController.instance.planeisaim(false);
        }
    }

    

	/// <summary>
	/// Moves this transform toward target by deltaTime·posDamping of the gap. For example, a
	/// 10-unit gap with posDamping 6 at 60 fps moves 1 unit. The rotation and the body's local pose
	/// against bodypoint ease the same way.
	/// </summary>
	public void followmove()
	{
        if (target == null)
            return;

        start_ro = m_Transform.rotation;
        end_ro = target.rotation;
        
        curpos = Vector3.Lerp(m_Transform.position, target.position, Time.deltaTime * posDamping);

        m_Transform.position = curpos;
        m_Transform.rotation = Quaternion.Lerp(start_ro, end_ro, Time.deltaTime * rotationDamping);

        plane_body.localPosition = Vector3.Lerp(plane_body.localPosition,bodypoint.localPosition,Time.deltaTime * posDamping);
        plane_body.localRotation = Quaternion.Lerp(plane_body.localRotation,bodypoint.localRotation,Time.deltaTime * rotationDamping);
		
    }


    private Vector3 curpos;
    private Quaternion start_ro;
    private Quaternion end_ro;

	/// <summary>
	/// Keyboard or axis version of the tail animation. It uses the Vertical input axis with a wider
	/// 0.5 dead zone and the same 4 and 2 easing rates.
	/// </summary>
	public void rotate_empennage()
	{
        if(leftempennage == null)
        {
            return;
        }
        if(Mathf.Abs(Input.GetAxis("Vertical")) >= 0.5f)
        {
            empennage_curangle = Mathf.LerpAngle(leftempennage.localEulerAngles.x,- Input.GetAxis("Vertical") * empennage_angle,Time.deltaTime * 4f);
            
        }
        else
        {
            empennage_curangle = Mathf.LerpAngle(leftempennage.localEulerAngles.x,0,Time.deltaTime * 2f);
        }

        leftempennage.localRotation = Quaternion.Euler(empennage_curangle,0,0);
        rightempennage.localRotation = Quaternion.Euler(empennage_curangle,0,0);
	}
	

	/// <summary>
	/// Keyboard or axis version of the wing animation. It uses the Horizontal axis, a 0.5 dead zone
	/// and opposite signs for the two sides.
	/// </summary>
	public void rotate_flank()
	{
        if(leftblank == null)
        {
            return;
        }
        if(Mathf.Abs(Input.GetAxis("Horizontal")) >= 0.5f)
        {
            flank_curangle_left = Mathf.LerpAngle(leftblank.localEulerAngles.x,- Input.GetAxis("Horizontal") * flank_angle,Time.deltaTime * 4f);
            if(rightblank != null)
            {
                flank_curangle_right = Mathf.LerpAngle(rightblank.localEulerAngles.x,Input.GetAxis("Horizontal") * flank_angle,Time.deltaTime * 4f);
                
            }
        }
        else
        {
            flank_curangle_left = Mathf.LerpAngle(leftblank.localEulerAngles.x,0,Time.deltaTime * 2f);
            if(rightblank != null)
            {
                flank_curangle_right = Mathf.LerpAngle(rightblank.localEulerAngles.x,0,Time.deltaTime * 2f);
            }
        }

        leftblank.localRotation = Quaternion.Euler(flank_curangle_left,leftblank.localEulerAngles.y,leftblank.localEulerAngles.z);
        if(rightblank != null)
        {
            rightblank.localRotation = Quaternion.Euler(flank_curangle_right,rightblank.localEulerAngles.y,rightblank.localEulerAngles.z);
        }
    }

    /// <summary>
    /// Returns a point on plane_body's forward line r units ahead. r comes from MyMath on the
    /// bullet-to-player speed ratio, the distance and the angle. At a speed below 1 it returns the
    /// body position with isaim true. Any rejected result also falls back to the body position.
    /// </summary>
    public Vector3 playerAim(Vector3 bulletpos, float bulletspeed)
    {
        playerspeed = PlaneMoveController.instance.speed;
        aimpos = Vector3.zero;
        if (playerspeed < 1f)
        {
            isaim = true;
            aimpos = plane_body.position;
            return aimpos;
        }
        else
        {
            targetDir = bulletpos - plane_body.position;
            angle = Vector3.Angle(targetDir, plane_body.forward);
            distance = targetDir.magnitude;
            // Worked inputs: a bullet speed of 600 against a player speed of 150 gives a ratio of
            // 4, and a distance of 300 gives c = 90000.
            a = MyMath.GetPom(bulletspeed / playerspeed, 2);
            b = MyMath.GetRad(distance, angle);
            c = distance * distance;
            d = MyMath.GetDelta(a, b, c);

            // A negative, NaN or infinite d leaves aimpos at zero, and the check below turns that
            // into the body position.
            if (d < 0 || float.IsNaN(d) || float.IsInfinity(d))
            {
                isaim = false;
            }
            else
            {
                isaim = true;
                r = MyMath.GetSqrtOfMath(a, b, d);

                if(r < 0)
                {
                    isaim = false;
                }

                aimpos = plane_body.position + plane_body.forward * r;
            }
        }

        // An exact zero vector is treated the same as no solution.
        if(aimpos == Vector3.zero || !isaim)
        {
            aimpos = plane_body.position;
        }

        return aimpos;
    }

    private Vector3 crashpoint = Vector3.zero;
    /// <summary>
    /// Sets crashpoint and the crash flag before applying damage, so getdamage places the explosion
    /// there and skips the camera death flag. The damage is MaxHP with ArmorVal as penetration and
    /// -2 as the shooter id.
    /// </summary>
    public void crashcollision()
    {
        crashpoint = m_Transform.position - m_Transform.forward * 10f;
        iscrash_collision = true;
        getdamage(PlayerHealth.MaxHP, PlayerHealth.ArmorVal,-2,false);
        
    }

    /// <summary>
    /// Flattens forward to the horizontal plane and returns a point 1000 units ahead, 100 to the
    /// left and 400 up. If forward points straight up or down, the flattened vector normalizes to
    /// zero and only the left and up offsets remain.
    /// </summary>
    public Vector3 GetForwardpos()
    {
        Vector3 v1 = m_Transform.forward;
        v1.y = 0;
        v1 = v1.normalized * 1000f;
        return m_Transform.position + v1 - m_Transform.right * 100f + Vector3.up * 400f;
    }
}
