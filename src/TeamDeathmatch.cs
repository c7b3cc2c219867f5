/*
 * Runs the team match in two phases. In the first 4 s the countdown shows the intro, then wakes
 * both teams. After that the timer counts down, both pools re-place planes near the player each
 * second, and a dead player respawns after 5 s. When TimeCal reaches zero, the player's team wins
 * only with strictly more plane kills, the player's own included. Getscore is static so the result
 * screen totals the score the same way.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Team deathmatch challenge (id 7): the player's team against the enemy team until the time runs
/// out; shot-down planes and the player come back. The team with more plane kills wins.
/// </summary>
public class TeamDeathmatch : BaseTask
{
	float timecheck;
	int planenum;
	int planeatt;
	float resettime = 5f;

	public override void MyUpdate()
	{
		if (timebegin)
		{
			stoptime += Time.deltaTime;
			// FloorToInt is 1 on every frame in [1, 2), so timeone is called many times; its one
			// flag limits the message to the first call.
			if (Mathf.FloorToInt(stoptime) == 1)
			{
				timeone();
			}
			if (Mathf.FloorToInt(stoptime) == 4)
			{
				timethree();
			}
			// Once 4 s have passed the intro ends for good and stoptime is cleared for other uses.
			if (stoptime >= 4f)
			{
				timebegin = false;
				stoptime = 0f;
			}
		}
		else if (!FinishState)
		{
			base.MyUpdate();
			TimeCal -= Time.deltaTime;
			if (TimeCal <= 0f)
			{
				FinishState = true;
				// Strictly greater: a draw counts as a loss.
				isSuccess = Getscore(FriendPool.instance.GetFightInfo()) + plane_smothfollow.instance.fightinfo.killnum_plane > Getscore(AIPool.instance.GetFightInfo());
			}
			UIController.instance.show_time(TimeCal);
			timecheck += Time.deltaTime;
			// Re-placing runs about once a second instead of every frame.
			if (timecheck > 1f)
			{
				timecheck = 0f;
				AIPool.instance.aiplane_reset(plane_smothfollow.instance.transform);
				FriendPool.instance.friplane_reset(plane_smothfollow.instance.transform);
			}
			if (plane_smothfollow.instance.isdied)
			{
				// Example: resettime 3.4 shows "respawn in 4 sec."; the text counts down as
				// resettime falls.
				UIController.instance.show_hitinfo_down("you will respawn in " + ((int)resettime + 1) + " sec.");
				resettime -= Time.deltaTime;
				if (resettime <= 0f)
				{
					// The timer is refilled before respawning, so the next death waits 5 s again.
					resettime = 5f;
					plane_smothfollow.instance.Reset_posrot();
					UIController.instance.show_hitinfo_down(string.Empty);
				}
			}
		}
	}

	//一队的得分是击落飞机的总数
	public static int Getscore(List<planefightinfo> infolist)
	{
		int score = 0;
		for (int i = 0; i < infolist.Count; i++)
		{
			score += infolist[i].selfinfo.killnum_plane;
		}
		return score;
	}

	public override void MyStart()
	{
		base.MyStart();
		//每队 3, 4, 5 架, 加上玩家
		planenum = GlobalInf.chanllenge_mode + 3;
		planeatt = DataController.instance.tdmdata[GlobalInf.chanllenge_mode].planeatt;
		FriendPool.instance.creat_plane_random(plane_smothfollow.instance.m_Transform, planenum, planeatt);
		AIPool.instance.creat_plane_fixed(planenum + 1, planeatt, DataController.instance.AIStartPos);
		// Both teams start disabled so nobody fights during the intro; timethree enables them at 4
		// s.
		AIPool.instance.DisableAllAI();
		FriendPool.instance.DisableAllFri();
	}

	public override void timeone()
	{
		base.timeone();
		if (!one)
		{
			one = true;
			UIController.instance.show_hitinfo("Team deathmatch. Shoot down more planes than the enemy team.");
			UIController.instance.hitinfo_appear();
		}
	}

	public override void timethree()
	{
		base.timethree();
		if (!three)
		{
			three = true;
			UIController.instance.hitinfo_disappear();
			AIPool.instance.EnableAllAI();
			FriendPool.instance.EnableAllFri();
		}
	}
}
