using UnityEngine;

/// <summary>
/// 每日任务 (daily tasks) tab of the reward screen. Task i counts daytask_item[i] up to
/// MenuPlayerprefs.finishNum[i]; -1 marks it claimed. Task 0 counts the other tasks done, task 6 the
/// seconds played.
/// </summary>
public class DailyUI : MonoBehaviour
{
	public UILabel[] infolabels;		//每个任务一行
	public UIEventListener[] claimbtns;	//能领取时才显示
	public string[] taskname;		//{0}为目标数
	public RewardItem[] taskreward;

	void Start()
	{
		for (int i = 0; i < claimbtns.Length; i++)
		{
			claimbtns[i].onClick = OnClickclaimBtn;
		}
	}

	//任务0领过以后是-1, 不再重算
	public void readtask()
	{
		MenuPlayerprefs.instance.readdailytask();
		// Task 0 is not recounted once claimed, so its -1 stays.
		if (MenuPlayerprefs.instance.daytask_item[0] != -1)
		{
			MenuPlayerprefs.instance.readdaytask_zero();
		}
	}

	public void enable()
	{
		readtask();
		for (int i = 0; i < infolabels.Length; i++)
		{
			showitem(i);
		}
	}

	public void showitem(int index)
	{
		int goal = MenuPlayerprefs.instance.finishNum[index];
		string state = MenuPlayerprefs.instance.daytask_item[index] == -1 ? "done" : getnum(index) + "/" + goal;
		infolabels[index].text = string.Format(taskname[index], goal) + "  " + state;
		NGUITools.SetActive(claimbtns[index].gameObject, canclaim(index));
	}

	//玩的时间加上本次运行的时间
	public int getnum(int index)
	{
		int progress = MenuPlayerprefs.instance.daytask_item[index];
		if (index == 6)
		{
			// Time.time is seconds since the app started and is not saved: 300 stored plus 120
			// running shows 420.
			progress += (int)Time.time;
		}
		return progress;
	}

	public bool canclaim(int index)
	{
		// A claimed task (-1) can never be claimed again, whatever its count.
		return MenuPlayerprefs.instance.daytask_item[index] != -1 && getnum(index) >= MenuPlayerprefs.instance.finishNum[index];
	}

	/// <summary>
	/// True when something can be claimed.
	/// </summary>
	public bool hintenable()
	{
		readtask();
		for (int i = 0; i < infolabels.Length; i++)
		{
			if (canclaim(i))
			{
				return true;
			}
		}
		return false;
	}

	public void OnClickclaimBtn(GameObject btn)
	{
		for (int i = 0; i < claimbtns.Length; i++)
		{
			if (claimbtns[i].gameObject == btn && canclaim(i))
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_getdiamond);
				// Marked claimed before the reward, then reread, so task 0 counts this claim.
				MenuPlayerprefs.instance.setdailytask(i, -1);
				// Adds 1 to achievement counter 17.
				MenuPlayerprefs.instance.saveitemachi(17, 1);
				GetRewards.addreward(taskreward[i].typeid, taskreward[i].num);
				readtask();
				// Every row is redrawn, since task 0 may now be claimable.
				for (int j = 0; j < infolabels.Length; j++)
				{
					showitem(j);
				}
				break;
			}
		}
	}
}
