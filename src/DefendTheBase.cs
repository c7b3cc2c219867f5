/*
 * Runs the defend-the-base challenge. Set-up picks one dtbdata entry by GlobalInf.chanllenge_mode,
 * spawns planes, buildings and, in mode 1, ships, then keeps all AI and friendly units disabled.
 * While timebegin is set, MyUpdate plays a four-second intro that shows a message and then enables
 * the units. After that it counts down TimeCal, refreshes planes each second and respawns the dead
 * player after five seconds. The match ends as a success when TimeCal runs out or CheckbuildNum
 * receives zero, and as a failure when CheckbuildNum_fri receives zero.
 */
using UnityEngine;
using System.Collections.Generic;

//NPC attack the home base
public class DefendTheBase : BaseTask
{
		/// <summary>
		/// Set in MyStart only when empty, and cleared in MyEnd.
		/// </summary>
		public static DefendTheBase instance;
		public bool isonsea= false;
		/// <summary>
		/// Seconds left before a dead player respawns; restored to 5 after each respawn.
		/// </summary>
		float resettime=5;
		/// <summary>
		/// Seconds since the last plane refresh; reset once it passes 1.
		/// </summary>
		float timecheck=0;
		/// <summary>
		/// Position in DataAttribute used for the planes of both sides, taken from dtbdata after
		/// join_dtb_att has converted it.
		/// </summary>
		int planeatt=0;

	/// <summary>
	/// Both lists are indexed by a building or ship entry's ID and hold positions in DataAttribute.
	/// </summary>
	List<int> build_att;
	List<int> ship_att;
	NPC_ID_num tempnpc;
	Attribute tempatt;
		public override void  MyUpdate()
		{
				if(timebegin)
				{
						stoptime+=Time.deltaTime;
						// Steps fire by the whole second: at 1 the message shows, at 3 nothing
						// visible happens, and at 4 the units are enabled. The one, two and three
						// flags stop each step from repeating over the frames of that second.
						if(Mathf.FloorToInt(stoptime)==1)
						{
								timeone();
						}
						else if(Mathf.FloorToInt(stoptime)==3)
						{
								timetwo();
						}
						else if(Mathf.FloorToInt(stoptime)==4)
						{
								timethree();
						}
						// Ending the intro here lets the next frame start the match timer.
						if(stoptime>=4)
						{							
								stoptime=0f;
								timebegin=false;
								
						}
				}
				else
				{
					if(!FinishState)
		{
						base.MyUpdate ();
						//time
						TimeCal-=Time.deltaTime;
						// Running out of time counts as a success.
						if(TimeCal<=0)
						{
								FinishState=true;
								isSuccess=true;
						}
						UIController.instance.show_time(TimeCal);
			//refresh friplane && AI plane
			timecheck+=Time.deltaTime;
			// Refreshes plane positions relative to the player about once per second rather than
			// every frame.
			if(timecheck>1)
			{
				timecheck=0;
				AIPool.instance.aiplane_reset(plane_smothfollow.instance.transform);
				FriendPool.instance.friplane_reset(plane_smothfollow.instance.transform);
			}
			if(plane_smothfollow.instance.isdied)
			{
                // (int)resettime + 1 rounds up: with 4.3 seconds left it shows 5, and with 0.2 it
                // shows 1.
                UIController.instance.show_hitinfo_down("you will respawn in "+((int)resettime+1)+" sec.");
				resettime-=Time.deltaTime;
				if(resettime<=0)
				{
					resettime=5;
					// After the delay the player is put back and the message is cleared.
					plane_smothfollow.instance.Reset_posrot();
                    UIController.instance.show_hitinfo_down(string.Empty);
				}
			}
		}
				}
						
			}
		public override void MyStart ()
		{
				base.MyStart ();
				if (instance == null)
						instance = this;
		build_att = new List<int> ();
		ship_att = new List<int> ();
		
		// Modes 0 and 2 are on land and mode 1 is at sea. Any other mode keeps the empty lists and
		// planeatt 0.
		switch(GlobalInf.chanllenge_mode)
		{
		case 0:
			isonsea=false;
			planeatt=DataController.instance.dtbdata[0].planeatt;
			// Assigns the dtbdata lists themselves, not copies, replacing the empty lists made
			// above.
			build_att=DataController.instance.dtbdata[0].buildatt;
			ship_att=DataController.instance.dtbdata[0].shipatt;
		break;
		case 1:
			isonsea=true;
			planeatt=DataController.instance.dtbdata[1].planeatt;
			build_att=DataController.instance.dtbdata[1].buildatt;
			ship_att=DataController.instance.dtbdata[1].shipatt;
			break;
		case 2:
			isonsea=false;
			planeatt=DataController.instance.dtbdata[2].planeatt;
			build_att=DataController.instance.dtbdata[2].buildatt;
			ship_att=DataController.instance.dtbdata[2].shipatt;
			break;
		}

		// Units are created first and then all disabled, so nothing moves until timethree enables
		// them.
		creat_NPC();
		AIPool.instance.DisableAllAI ();
		FriendPool.instance.DisableAllFri ();
		}
	public void CheckbuildNum  (int num) { 
				// Ignored during the intro and once the match is over.
				if (num == 0&&!timebegin&&!FinishState) {
						FinishState = true;
						isSuccess = true;
				}
		}
	public void CheckbuildNum_fri  (int num) {
				// Same check, but zero here is a failure.
				if (num == 0&&!timebegin&&!FinishState) {
						FinishState = true;
						isSuccess = false;
				}
		}
	public override void MyEnd ()
		{
				base.MyEnd ();
				if (instance != null)
						instance = null;
		}
		public override void timeone()
		{
				base.timeone ();
				if(!one)
				{
						one=true;
						UIController.instance.show_hitinfo("Defend your buildings and destroy theirs.");
				UIController.instance.hitinfo_appear();
				
				}
		}
		public override void timetwo()
		{
				base.timetwo ();
				if(!two)
				{
						two=true;
				}
		}
		public override void timethree()
		{
				base.timethree ();
				if(!three)
				{
						three=true;
				UIController.instance.hitinfo_disappear();
				AIPool.instance.EnableAllAI ();
				FriendPool.instance.EnableAllFri ();
				}
		}
		public override void timefour()
		{
				base.timefour ();
				if(!four)
				{
						four=true;
				}
		}
		//private core function
		public void creat_NPC()//step--npc
		{
		//random or fixed NPC
		switch(GlobalInf.chanllenge_mode)
		{
		// Each mode passes 4 friendly planes around the player and 5 AI planes at AIStartPos. Mode
		// 1 uses the sea building lists and adds ships; modes 0 and 2 are identical.
		case 0:
			FriendPool.instance.creat_plane_random (plane_smothfollow.instance.m_Transform, 4,planeatt);
			AIPool.instance.creat_plane_fixed (5,planeatt, DataController.instance.AIStartPos);
			for(int i=0;i<DataController.instance.DataBuild_AI.Count;i++)
			{
				tempnpc=DataController.instance.DataBuild_AI[i];
				// The building's ID selects an attribute position in build_att, which then indexes
				// DataAttribute. Example: ID 2 with build_att[2] = 7 uses DataAttribute[7].
				tempatt=DataController.instance.DataAttribute[build_att[tempnpc.ID]];
				AIPool.instance.init_build(tempnpc.ID,tempnpc.num,tempatt,tempnpc.pos_rot);
			}
			for(int i=0;i<DataController.instance.DataBuild_Fri.Count;i++)
			{
				tempnpc=DataController.instance.DataBuild_Fri[i];
				tempatt=DataController.instance.DataAttribute[build_att[tempnpc.ID]];

				FriendPool.instance.init_build(tempnpc.ID,tempnpc.num,tempatt,tempnpc.pos_rot);
				
			}
			break;
		case 1:
			FriendPool.instance.creat_plane_random (plane_smothfollow.instance.m_Transform, 4,planeatt);
			AIPool.instance.creat_plane_fixed (5, planeatt,DataController.instance.AIStartPos);
			for(int i=0;i<DataController.instance.DataBuild_AI_sea.Count;i++)
			{
				tempnpc=DataController.instance.DataBuild_AI_sea[i];
				tempatt=DataController.instance.DataAttribute[build_att[tempnpc.ID]];
				
				AIPool.instance.init_build(tempnpc.ID,tempnpc.num,tempatt,tempnpc.pos_rot);
			}
			for(int i=0;i<DataController.instance.DataBuild_Fri_sea.Count;i++)
			{
				tempnpc=DataController.instance.DataBuild_Fri_sea[i];
				tempatt=DataController.instance.DataAttribute[build_att[tempnpc.ID]];
				
				FriendPool.instance.init_build(tempnpc.ID,tempnpc.num,tempatt,tempnpc.pos_rot);
				
			}
			for(int i=0;i<DataController.instance.sea_ship_AI.Count;i++)
			{
				tempnpc=DataController.instance.sea_ship_AI[i];
				// Ships use ship_att in the same way.
				tempatt=DataController.instance.DataAttribute[ship_att[tempnpc.ID]];
				
				AIPool.instance.init_aiship(tempnpc.ID,tempnpc.num,tempatt,tempnpc.pos_rot);
			}
			for(int i=0;i<DataController.instance.sea_ship_Fri.Count;i++)
			{
				tempnpc=DataController.instance.sea_ship_Fri[i];
				tempatt=DataController.instance.DataAttribute[ship_att[tempnpc.ID]];

				FriendPool.instance.init_friship(tempnpc.ID,tempnpc.num,tempatt,tempnpc.pos_rot);
				
			}
			break;
		case 2:
			FriendPool.instance.creat_plane_random (plane_smothfollow.instance.m_Transform, 4,planeatt);
			AIPool.instance.creat_plane_fixed (5, planeatt,DataController.instance.AIStartPos);
			for(int i=0;i<DataController.instance.DataBuild_AI.Count;i++)
			{
				tempnpc=DataController.instance.DataBuild_AI[i];
				tempatt=DataController.instance.DataAttribute[build_att[tempnpc.ID]];
				AIPool.instance.init_build(tempnpc.ID,tempnpc.num,tempatt,tempnpc.pos_rot);
			}
			for(int i=0;i<DataController.instance.DataBuild_Fri.Count;i++)
			{
				tempnpc=DataController.instance.DataBuild_Fri[i];
				tempatt=DataController.instance.DataAttribute[build_att[tempnpc.ID]];
				
				FriendPool.instance.init_build(tempnpc.ID,tempnpc.num,tempatt,tempnpc.pos_rot);
				
			}
			break;
			}
				
		}
}
