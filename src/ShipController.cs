/*
 * Runs an AI ship. While alive, each frame it moves forward at AIspeed and, every two seconds,
 * hands its target to all weapons. When ismujian is set, it also asks AIPool for a plane to launch
 * from the deck every 1.5 seconds. init_ship runs once per instance behind isinit. init_info then
 * sets weapon damage and penetration from an Attribute, and Reset_AI reruns both with the stored
 * Cur_att. Once isdie is set, Update calls diedfun and moves the ship downward instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShipController:AIController
{
	public List<WeaponFight> weaponlist;
	private float intertime;
	public bool canFight;
	public Transform takeoffstart;
	public Transform takeoffend;
	public bool ismujian;
	private float timecheck=0;
	private AIController temp_ai;
	private AI_plane tempaiplane;
	void Start()
	{
		init_ship();
	}
	public void init_ship()
	{
		if(!isinit)
		{
			 m_transform=transform;
			 maincam = plane_smothfollow.instance.mainCam;
			lowhpsmoke=null;
			explosionobj=null;
			if(canFight)
			{
				for(int k=0;k<weaponlist.Count;k++)
				{
					weaponlist[k].isfriendweapon=false;
					weaponlist[k].parent_num=TypeIndex;
				}
			}
			isinit=true;
			
		}
   
	}
		
		public void init_info(Attribute curatt)
		{
		isdie=false;
		Cur_att=curatt;
		bool biggun=false;
		// More than three weapons halves each machine gun's share: with machgun 40, each gun gets
		// 10 instead of 20.
		if(weaponlist.Count>3)
			biggun=true;
		for(int i=0;i<weaponlist.Count;i++)
		{
			if(weaponlist[i].ismachinegun)
			{
				if(biggun)
				{
				 weaponlist[i].hurtdamage=curatt.curweapon.machgun/4;
					}
				else
				{
				weaponlist[i].hurtdamage=curatt.curweapon.machgun/2;}
						
				weaponlist[i].penetrationVal=curatt.curweapon.machgun_pen;
			}
			else
			{
				weaponlist[i].hurtdamage=curatt.curweapon.missile;
				weaponlist[i].penetrationVal=curatt.curweapon.missile_pen;
			}
		}
		
		health_con.set_heal(curatt.curhealatt);	
		}
		
		public override void  Reset_AI()
		{
			base.Reset_AI();
			init_ship();
			init_info(Cur_att);
			changeHP();
		}
	void Update () {
		
		if(isdie)
		{
			diedfun();	
			diedmove();
		}
		else
		{
		
		
		findTarget();
		movefun();
		if(ismujian)
		{
			timecheck+=Time.deltaTime;
			if(timecheck>1.5f)
		{
			Check_plane();
			timecheck=0;
			}
		}
		
		if(canFight)
		{
		intertime+=Time.deltaTime;
		
		if(intertime>2.0f)
		{
		intertime=0;
			// A null target leaves the weapons' previous targets as they were, while a target
			// beyond twice FightDistance clears them.
			if(targetTrans!=null)
		{
		if(Vector3.Distance(m_transform.position,targetTrans.position)<FightDistance*2)
		{
		  for(int i=0;i<weaponlist.Count;i++)
		{
		weaponlist[i].fighttarget=targetTrans;
			weaponlist[i].target_fri=targetFri;
		}
		}
		else
		{
		  for(int i=0;i<weaponlist.Count;i++)
		{
		weaponlist[i].fighttarget=null;
			weaponlist[i].target_fri=null;
		}
			}
			
		
		}
		}
		
		
		}
		}
		
	}
	public void diedmove()
	{
		if(diedtime>3.0f)
		{
		diedtime=6.0f;
		
		}
		
		m_transform.Translate(0,Time.deltaTime*-20,0);
		
		
	}
	
	
	public void  movefun()
	{
		
	
		m_transform.Translate(0,0,Time.deltaTime*AIspeed);
	
	}
		
		
		
	public void Check_plane()
	{
		
		temp_ai=null;
		temp_ai=AIPool.instance.ship_creat_plane();
		// No plane is launched on this check when the pool returns none.
		if(temp_ai!=null)
		{
		tempaiplane=temp_ai.gameObject.GetComponent<AI_plane>();
		
		tempaiplane.take_off(takeoffstart.position,takeoffend.position);
		}
	
		
		
	}
	
	
	
	
	
}
