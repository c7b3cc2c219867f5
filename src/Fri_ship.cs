/*
 * Runs a friendly ship: it retargets every frame, hands that target to all its weapons every 2
 * seconds, and, when ismujian is set, launches a pooled plane every 1.5 seconds along the
 * takeoffstart to takeoffend line. init_ship tags the weapons once, and init_info splits weapon
 * damage by weapon count. Reset_Fri_AI reruns both and refreshes health. A dead ship sinks
 * instead.
 */
using UnityEngine;
using System.Collections.Generic;
public class Fri_ship : Fri_AIController {
    public List<WeaponFight> weaponlist;
    float intertime;
    public bool canFight;
    
    public Transform takeoffstart;
    public Transform takeoffend;
    void Start () {
		init_ship();
	}

    public void init_ship()
    {
        if (!isinit)
        {
            m_transform = transform;
            maincam = plane_smothfollow.instance.mainCam;
            lowhpsmoke = null;
            explosionobj = null;
            // Weapons are tagged as friendly, with this ship's TypeIndex, only when the ship can
            // fight.
            if (canFight)
            {
                for (int i = 0; i < weaponlist.Count; i++)
                {
                    weaponlist[i].isfriendweapon = true;
                    weaponlist[i].parent_num = TypeIndex;
                }
            }
            isinit = true;
        }
    }

    public void init_info(Attribute curatt)
    {
        isdie = false;
        Cur_att = curatt;
        bool morenum = false;
        // With more than 3 weapons each machine gun gets a quarter of machgun, otherwise a half.
        // For example, machgun 40 gives 10 or 20, with integer division truncating.
        if (weaponlist.Count > 3)
        {
            morenum = true;
        }
        for (int i = 0; i < weaponlist.Count; i++)
        {
            if (weaponlist[i].ismachinegun == true)
            {
                if (morenum)
                {
                    weaponlist[i].hurtdamage = curatt.curweapon.machgun/4;
                }
                else
                {
                    weaponlist[i].hurtdamage = curatt.curweapon.machgun / 2;
                }
                weaponlist[i].penetrationVal = curatt.curweapon.machgun_pen;

            }
            else
            {
                // Any non-machine-gun weapon gets the full missile damage and penetration.
                weaponlist[i].hurtdamage = curatt.curweapon.missile;
                weaponlist[i].penetrationVal = curatt.curweapon.missile_pen;
            }
        }
        health_con.set_heal(curatt.curhealatt);
    }
    
    public override void Reset_Fri_AI()
    {
        base.Reset_Fri_AI();
        init_ship();
        init_info(Cur_att);
        changeHP();
    }
	void Update () {
        if (isdie)
        {
            diedfun();
            diedmove();
        }
        else
        {
            // Unlike the plane, the ship has no retarget timer and calls findTarget every frame.
            findTarget();

            if (ismujian)
            {
                timecheck += Time.deltaTime;
                if (timecheck > 1.5f)
                {
                    Check_plane();
                    timecheck = 0;
                }
            }

            if (canFight == true)
            {
                intertime += Time.deltaTime;
                // Weapon targets update only every 2 seconds. If targetTra is null, the weapons
                // keep whatever they were last given.
                if (intertime > 2)
                {
                    intertime = 0;
                    if (targetTra != null)
                    {
                        // Targets within twice FightDistance are assigned to every weapon, and
                        // farther ones are cleared from all of them.
                        if (Vector3.Distance(m_transform.position,targetTra.position)<(this.FightDistance*2))
                        {
                            for (int i = 0; i < weaponlist.Count; i++)
                            {
                                weaponlist[i].fighttarget = targetTra;
                                weaponlist[i].target_ai = targetAI;
                            }
                        }
                        else
                        {
                            for (int i = 0; i < weaponlist.Count; i++)
                            {
                                weaponlist[i].fighttarget = null;
                                weaponlist[i].target_ai = null;
                            }
                        }
                    }
                }
            }
        }
	}
    public void diedmove()
    {
        print("fri ship died move");
        if (diedtime > 3)
        {
            diedtime = 6;
        }
        // The wreck sinks 20 units per second.
        m_transform.Translate(0, Time.deltaTime * -20, 0);
    }

    public bool ismujian;
    float timecheck;
    Fri_AIController temp_ai;
    Fri_plane tempaiplane;
    public void Check_plane()
    {
        temp_ai = null;
        // Launches at most one plane per check, and only when the pool supplies one. take_off then
        // resets it and places it at the launch line.
        temp_ai = FriendPool.instance.ship_creat_plane();
        if (temp_ai != null)
        {
            tempaiplane = temp_ai.gameObject.GetComponent<Fri_plane>();
            tempaiplane.take_off(takeoffstart.position, takeoffend.position);
        }
    }
}
