using UnityEngine;

/// <summary>
/// Fight step of a level: after the hint the step's units come out, and the step is won when no
/// enemy is left. Dying goes through the relive screen.
/// </summary>
public class FightingTask : BaseTask
{
	public override void MyUpdate()
	{
		if (timebegin)
		{
			stoptime += Time.deltaTime;
			if (Mathf.FloorToInt(stoptime) == 1)
			{
				timeone();
			}
			else if (Mathf.FloorToInt(stoptime) == 4)
			{
				timefour();
			}
			if (stoptime >= 4)
			{
				stoptime = 0;
				timebegin = false;
			}
			return;
		}
		if (!FinishState)
		{
			base.MyUpdate();
			if (AIPool.instance.check_list_num(0))
			{
				FinishState = true;
				isSuccess = true;
			}
		}
	}

	public override void timeone()
	{
		base.timeone();
		if (!one)
		{
			one = true;
			UIController.instance.show_hitinfo(cur_step.hitinfo);
			UIController.instance.hitinfo_appear();
		}
	}

	public override void timefour()
	{
		base.timefour();
		if (!four)
		{
			four = true;
			UIController.instance.hitinfo_disappear();
			creat_NPC();
		}
	}

	//生成npc
	public void creat_NPC()
	{
		for (int i = 0; i < cur_step.enemy_id_num.Count; i++)
		{
			AIPool.instance.creat_AI(cur_step.enemy_id_num[i]);
		}
		for (int i = 0; i < cur_step.fri_id_num.Count; i++)
		{
			FriendPool.instance.creat_AI_Fri(cur_step.fri_id_num[i]);
		}
	}
}
