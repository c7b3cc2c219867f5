using UnityEngine;

/// <summary>
/// 新手引导 task of the first game: the take-off step to the guide step's point, then a try of
/// each weapon the plane carries, then the game ends as a success and PlayerPrefs "gamefirst"
/// becomes 0, so the next games play their steps.
/// </summary>
public class GuideTask : BaseTask
{
	TakeoffTask flytask;
	int guidestep;
	float diedtime;

	string[] guideinfo = new string[]
	{
		"",
		"Hold the fire button to shoot the machine gun.",
		"Press the missile button to launch a homing missile.",
		"Press the salvo button to fire missiles at the targets in sight.",
		"Tap the lure button to throw off the missiles chasing you.",
		"Well done, pilot! Training complete."
	};

	public override void MyStart()
	{
		base.MyStart();
		guidestep = 0;
		diedtime = 0;
		flytask = TasksController.instance.takeofftask;
		flytask.stepid = stepid;
		flytask.MyStart();
	}

	public override void MyUpdate()
	{
		// A crash in training puts the plane back at the start after 3 s (no relive screen here).
		if (plane_smothfollow.instance.isdied)
		{
			diedtime += Time.deltaTime;
			if (diedtime > 3f)
			{
				diedtime = 0;
				plane_smothfollow.instance.Reset_posrot();
			}
			return;
		}
		switch (guidestep)
		{
		case 0:
			flytask.MyUpdate();
			if (flytask.FinishState)
			{
				flytask.MyEnd();
				nextstep();
			}
			break;
		case 1:
			if (plane_smothfollow.instance.machinegunFlag) nextstep();
			break;
		case 2:
			if (plane_smothfollow.instance.singlemissileFlag) nextstep();
			break;
		case 3:
			if (plane_smothfollow.instance.guidedmissileFlag) nextstep();
			break;
		case 4:
			if (UIController.instance.weaponUIcon.cur_youdaodan < UIController.instance.weaponUIcon.youdaodan_max) nextstep();
			break;
		case 5:
			stoptime += Time.deltaTime;
			if (stoptime > 3f)
			{
				FinishState = true;
				isSuccess = true;
				PlayerPrefs.SetInt("gamefirst", 0);
				PlayerPrefs.SetInt("menufirst", 2);	//回到菜单后机库引导
			}
			break;
		}
	}

	//下一步, 飞机没有的武器跳过
	void nextstep()
	{
		UIweaponCDcon weapon = UIController.instance.weaponUIcon;
		guidestep++;
		if (guidestep == 1 && weapon.gun_max == 0) guidestep++;
		if (guidestep == 2 && !UIController.instance.ishavesingle) guidestep++;
		if (guidestep == 3 && !UIController.instance.ishavemultiple) guidestep++;
		if (guidestep == 4 && weapon.youdaodan_max == 0) guidestep++;
		stoptime = 0;
		UIController.instance.show_hitinfo(guideinfo[guidestep]);
		UIController.instance.hitinfo_appear();
	}

	public override void MyEnd()
	{
		base.MyEnd();
		UIController.instance.hitinfo_disappear();
	}
}
