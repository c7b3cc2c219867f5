/*
 * Runs a timed free-for-all round. MyStart spawns a difficulty-dependent number of AI planes and
 * disables them. MyUpdate first plays a roughly four-second countdown, with timeone showing the
 * intro text and timethree hiding it and enabling the AI. After that it counts the base timer down
 * to zero and then marks the round finished and successful. While the round runs it calls the
 * pool's aiplane_reset with the player's transform about once a second, and respawns a dead player
 * after five seconds.
 */
using UnityEngine;
public class FreeForAll : BaseTask
{
	public static FreeForAll instance;
	private float timecheck;
	private int planenum;
	private int planeatt;
	private float resettime = 5f;
	public override void MyUpdate()
	{
		if (timebegin)
		{
			stoptime += Time.deltaTime;
			// Every frame within the same whole second calls the same step again, so each step
			// relies on its one/two/three flag to act only once.
			if (Mathf.FloorToInt(stoptime) == 1)
			{
				timeone();
			}
			if (Mathf.FloorToInt(stoptime) == 3)
			{
				timetwo();
			}
			if (Mathf.FloorToInt(stoptime) == 4)
			{
				timethree();
			}
			// This check comes after the == 4 test, so the frame that crosses four seconds still
			// runs timethree and enables the AI before the countdown stops.
			if (stoptime >= 4f)
			{
				timebegin = false;
				stoptime = 0f;
			}
		}
		else if (!base.FinishState)
		{
			base.MyUpdate();
			base.TimeCal -= Time.deltaTime;
			if (base.TimeCal <= 0f)
			{
				base.FinishState = true;
				isSuccess = true;
			}
			UIController.instance.show_time(base.TimeCal);
			timecheck += Time.deltaTime;
			// Limits the aiplane_reset call to about once per second instead of every frame.
			if (timecheck > 1f)
			{
				timecheck = 0f;
				AIPool.instance.aiplane_reset(plane_smothfollow.instance.transform);
			}
			if (plane_smothfollow.instance.isdied)
			{
				// The shown number rounds up; for example, 4.3 seconds left displays 5, and 0.2
				// displays 1.
				UIController.instance.show_hitinfo_down("you will respawn in " + ((int)resettime + 1) + " sec.");
				resettime -= Time.deltaTime;
				if (resettime <= 0f)
				{
					// Restores the full five-second delay so the next death waits just as long.
					resettime = 5f;
					plane_smothfollow.instance.Reset_posrot();
					UIController.instance.show_hitinfo_down(string.Empty);
				}
			}
		}
	}
	public override void MyStart()
	{
		base.MyStart();
		if (instance == null)
		{
			instance = this;
		}
		// Modes 0, 1 and 2 give 5, 7 and 9 planes, each with the matching ffadata entry. Any other
		// mode leaves planenum and planeatt unchanged, which is zero on a fresh instance.
		switch (GlobalInf.chanllenge_mode)
		{
		case 0:
			planenum = 5;
			planeatt = DataController.instance.ffadata[0].planeatt;
			break;
		case 1:
			planenum = 7;
			planeatt = DataController.instance.ffadata[1].planeatt;
			break;
		case 2:
			planenum = 9;
			planeatt = DataController.instance.ffadata[2].planeatt;
			break;
		}
		AIPool.instance.creat_plane_fixed(planenum, planeatt, DataController.instance.AIStartPos);
		// The spawned planes stay disabled until timethree enables them at the end of the
		// countdown.
		AIPool.instance.DisableAllAI();
	}
	public override void MyEnd()
	{
		base.MyEnd();
		if (instance != null)
		{
			instance = null;
		}
	}
	public override void timeone()
	{
		base.timeone();
		if (!one)
		{
			one = true;
			UIController.instance.show_hitinfo("All fighters are enemies. Ready to fight.");
			UIController.instance.hitinfo_appear();
		}
	}
	public override void timetwo()
	{
		base.timetwo();
		if (!two)
		{
			two = true;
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
		}
	}
	public override void timefour()
	{
		base.timefour();
		if (!four)
		{
			four = true;
		}
	}
}
