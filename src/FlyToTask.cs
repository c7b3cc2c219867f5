using UnityEngine;

/// <summary>
/// Fly-to step of a level: reach the step's despos, as the take-off step does. A step with a
/// timelimit is a speed race: reaching the point before the time runs out sets
/// TasksController.speed_rate_flag; late, the step still succeeds but the race is lost.
/// </summary>
public class FlyToTask : TakeoffTask
{
	bool israce;
	float timeleft;

	public override void MyUpdate()
	{
		// The race clock runs from the end of the intro until the point is reached.
		bool isflying = !timebegin && !FinishState;
		base.MyUpdate();
		if (!israce || !isflying)
		{
			return;
		}
		if (FinishState)
		{
			if (timeleft > 0)
			{
				TasksController.instance.speed_rate_flag = true;
			}
		}
		else if (timeleft > 0)
		{
			timeleft -= Time.deltaTime;
			if (timeleft <= 0)
			{
				timeleft = 0;
				UIController.instance.show_hitinfo("Time is up!");
				UIController.instance.hitinfo_appear();
			}
			UIController.instance.show_time(timeleft);
		}
	}

	public override void MyStart()
	{
		base.MyStart();
		israce = cur_step.timelimit > 0;
		timeleft = cur_step.timelimit;
	}

	public override void timefour()
	{
		if (!four && israce)
		{
			UIController.instance.show_time(timeleft);
		}
		base.timefour();
	}
}
