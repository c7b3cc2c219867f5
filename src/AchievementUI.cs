using UnityEngine;

/// <summary>
/// 成就 (achievements) tab of the reward screen. Achievement i counts ds_item_achi[i] and has three
/// stars; ds_star_achi[i] is how many of them were claimed.
/// </summary>
public class AchievementUI : MonoBehaviour
{
	public UILabel[] infolabels;		//每个成就一行
	public UIEventListener[] claimbtns;	//能领取时才显示
	public string[] achiname;		//{0}为目标数
	public int[] achigoal;			//成就i第s颗星的目标为achigoal[i*3+s]
	public RewardItem[] starreward;		//第s颗星的奖励

	void Start()
	{
		for (int i = 0; i < claimbtns.Length; i++)
		{
			claimbtns[i].onClick = OnClickclaimBtn;
		}
	}

	public void enable()
	{
		MenuPlayerprefs.instance.readachievement();
		for (int i = 0; i < infolabels.Length; i++)
		{
			showitem(i);
		}
	}

	public void showitem(int index)
	{
		int star = MenuPlayerprefs.instance.ds_star_achi[index];
		int curnum = MenuPlayerprefs.instance.ds_item_achi[index];
		//三颗星都领了就显示最后一个目标
		int goal = achigoal[index * 3 + (star < 3 ? star : 2)];
		infolabels[index].text = string.Format(achiname[index], goal) + "  " + curnum + "/" + goal + "  star " + star + "/3";
		NGUITools.SetActive(claimbtns[index].gameObject, canclaim(index));
	}

	public bool canclaim(int index)
	{
		int star = MenuPlayerprefs.instance.ds_star_achi[index];
		// Star s is claimable once the count reaches the goal at index*3+s.
		return star < 3 && MenuPlayerprefs.instance.ds_item_achi[index] >= achigoal[index * 3 + star];
	}

	/// <summary>
	/// True when something can be claimed.
	/// </summary>
	public bool hintenable()
	{
		MenuPlayerprefs.instance.readachievement();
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
			// canclaim is checked again, so a stale button gives nothing.
			if (claimbtns[i].gameObject == btn && canclaim(i))
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_getdiamond);
				// The reward is chosen by the star count before the claim is saved.
				RewardItem reward = starreward[MenuPlayerprefs.instance.ds_star_achi[i]];
				MenuPlayerprefs.instance.savestarachi(i);
				GetRewards.addreward(reward.typeid, reward.num);
				showitem(i);
				break;
			}
		}
	}
}
