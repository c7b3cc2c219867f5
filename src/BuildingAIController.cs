/*
 * Drives a stationary AI unit: init_build sets it up once, guarded by isinit, and init_info
 * applies an Attribute's weapon damage, penetration and health, picking machine-gun or missile
 * values by weapon type. Reset_AI reruns both with the stored Cur_att. While dead, Update runs the
 * death routine and sinks the object at 20 units per second.
 */
using UnityEngine; 
/**
 * 
 * BuildingAIController.
 * AI for fixed position 
 * 
 **/ 
public class BuildingAIController : AIController{
	public WeaponFight weapon;
	private float intertime;
	public bool canFight;

    void Start()
    {
		init_build();
    }
	public void init_build(){
		if(!isinit){
			m_transform=transform;
			maincam=plane_smothfollow.instance.mainCam;
			effectpoint=bodyself;
			lowhpsmoke=null;
			explosionobj=null;
			if(canFight && weapon!=null){
				weapon.isfriendweapon = false;
				weapon.parent_num=TypeIndex;
			}
			isinit=true;
		}
	}
	public void init_info(Attribute curatt){
		isdie=false;
		Cur_att = curatt;
		//set weapon
		if (weapon != null) {
			if(weapon.ismachinegun){
				weapon.hurtdamage=curatt.curweapon.machgun;
				weapon.penetrationVal=curatt.curweapon.machgun_pen;
			}else{
				weapon.hurtdamage=curatt.curweapon.missile;
				weapon.penetrationVal=curatt.curweapon.missile_pen;
			}
		}
		
		//set health
		health_con.set_heal(curatt.curhealatt);
	}
	
	
	public override void Reset_AI()
	{
		base.Reset_AI();
		init_build();
		init_info(Cur_att);
		changeHP();
	}
	
	
	void Update(){
		if (isdie) {
			diedfun();
			diedmove();
				} else {
			findTarget ();
			//fight
			if (canFight) {
						intertime += Time.deltaTime;
						// Every 2 seconds the weapon aims at the target if within twice
						// FightDistance and is cleared if farther; with no target it keeps its
						// last aim.
						if (intertime > 2) {
								intertime = 0;
								if (targetTrans != null) {
										if (Vector3.Distance (m_transform.position, targetTrans.position) < FightDistance * 2) {
												if (weapon != null) {
														weapon.fighttarget = targetTrans;
														weapon.target_fri = targetFri;
												}
										} else if (weapon != null) {
												weapon.fighttarget = null;
												weapon.target_fri = null;
										}
								}
						}
				}

		}
	
	}
	
	public void diedmove(){
		m_transform.Translate (0,Time.deltaTime*(-20),0);
    }
}
