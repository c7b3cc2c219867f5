/*
 * A tabbed reward screen that switches among three panels by index: 0 the box panel, 1
 * achievements and 2 daily tasks. show_select_item lights the tab at that index and activates the
 * matching itemobj entry while hiding the others. curshowitem records which panel is open, so
 * clicking the current tab does nothing. enable resets curshowitem to -1 before choosing, so the
 * first selection always goes through. GetHintinfo raises the hint sprites, and opening a tab
 * clears its own hint.
 */
using System;
using UnityEngine;

[Serializable]
public class RewardItem
{
	public int typeid;
	
	public int num;
}

public class RewardUI : MonoBehaviour {
	private GameObject uiobj;

	public UIEventListener boxbtn;

	public UIEventListener achievementbtn;

	public UIEventListener dailybtn;

	public UISprite[] selectflag;

	public GameObject[] itemobj;

	public UIEventListener closebtn;

	public AchievementUI achiui;

	public DailyUI dailyui;

	public BoxUI boxui;

	public UISprite achihint;

	public UISprite dailyhint;

	private int curshowitem;

	private void Start()
	{
		boxbtn.onClick = OnClickboxBtn;
		achievementbtn.onClick = OnClickachiBtn;
		dailybtn.onClick = OnClickdailyBtn;
		closebtn.onClick = OnClickcloseBtn;
	}

	/// <summary>
	/// Any value other than 1 opens the box panel.
	/// </summary>
	public void init_ui_info(int showitem = 1)
	{
		if (showitem == 1)
		{
			if (achihint.enabled)
			{
				achihint.enabled = false;
			}
			show_select_item(1);
			achiui.enable();
		}
		else
		{
			show_select_item(0);
			boxui.enable();
		}
	}

	public bool GetHintinfo()
	{
		// Checks both panels without stopping at the first, so both hint sprites can be raised in
		// one call; returns whether either one was.
		bool result = false;
		if (achiui.hintenable())
		{
			achihint.enabled = true;
			result = true;
		}
		if (dailyui.hintenable())
		{
			dailyhint.enabled = true;
			result = true;
		}
		return result;
	}


	public void OnClickboxBtn(GameObject btn)
	{
		if (curshowitem != 0)
		{
            MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0f);
			show_select_item(0);
			boxui.enable();
		}
	}
	public void OnClickachiBtn(GameObject btn)
	{
		if (curshowitem != 1)
		{
            MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0f);
			if (achihint.enabled)
			{
				achihint.enabled = false;
			}
			show_select_item(1);
			achiui.enable();
		}
	}

	public void OnClickdailyBtn(GameObject btn)
	{
		if (curshowitem != 2)
		{
			// The daily tab opens only when GetServerTime returns a positive value or exactly -1;
			// any other value, such as 0, shows a network error toast instead.
			if (Platform.GetServerTime() > 0 || Platform.GetServerTime() == -1)
			{
                MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0f);
				if (dailyhint.enabled)
				{
					dailyhint.enabled = false;
				}
				show_select_item(2);
				dailyui.enable();
			}
			else
			{
				Platform.ToastLong("Network failure, please check the network!");
			}
		}
	}

	public void show_select_item(int indexnum)
	{
		curshowitem = indexnum;
		// itemobj needs at least as many entries as selectflag.
		for (int i = 0; i < selectflag.Length; i++)
		{
			if (i == indexnum)
			{
				selectflag[i].enabled = true;
				NGUITools.SetActive(itemobj[i], true);
			}
			else
			{
				selectflag[i].enabled = false;
				NGUITools.SetActive(itemobj[i], false);
			}
		}
	}

	public void OnClickcloseBtn(GameObject btn)
	{
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0f);
        MenuBackController.instance.BackFun();
	}

	public void enable(int shownum)
	{
		if (uiobj == null)
		{
			uiobj = gameObject;
		}
		NGUITools.SetActive(uiobj, true);
		curshowitem = -1;
		init_ui_info(shownum);
	}

	public void disable()
	{
		NGUITools.SetActive(uiobj, false);
	}
}
