/*
 * Shows today's daily bonus and grants it once per calendar day. The day is Platform.GetBonusCount
 * modulo the number of bonusdata rows, and the last claim date is kept in PlayerPrefs under
 * bonustime. A claim gives the reward, adds the multiple missile on the very first claim, counts
 * an achievement and clears the menu hint before closing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 每日登录奖励 (daily bonus) screen. The server's bonus count picks the day (-1: nothing to give);
/// the first bonus ever also gives the multiple missile.
/// </summary>
public class DailyBonusUI : MonoBehaviour
{
	public UIEventListener claimbtn;
	public UIEventListener closebtn;
	public UILabel daylabel;
	public UISprite flagsp;
	public UILabel numlabel;
	public GameObject firstobj;		//第一次领取送的多联装
	public List<BonusData> bonusdata;	//每天的奖励

	private GameObject uiobj;
	private int bonusday;

	void Start()
	{
		claimbtn.onClick = OnClickclaimBtn;
		closebtn.onClick = OnClickcloseBtn;
	}

	public void enable()
	{
		if (uiobj == null)
		{
			uiobj = gameObject;
		}
		NGUITools.SetActive(uiobj, true);
		bonusday = Platform.GetBonusCount();
		if (canclaim())
		{
			// The day cycles through bonusdata; for example, with 7 rows a count of 9 shows Day 3
			// and its reward.
			BonusData bd = bonusdata[bonusday % bonusdata.Count];
			daylabel.text = "Day " + (bonusday % bonusdata.Count + 1);
			flagsp.spriteName = GetRewards.flagname[bd.type];
			flagsp.enabled = true;
			numlabel.text = "" + bd.num;
			NGUITools.SetActive(firstobj, MenuPlayerprefs.instance.bonusisfirst == 1);
			NGUITools.SetActive(claimbtn.gameObject, true);
		}
		else
		{
			daylabel.text = "Come back tomorrow";
			flagsp.enabled = false;
			numlabel.text = "";
			NGUITools.SetActive(firstobj, false);
			NGUITools.SetActive(claimbtn.gameObject, false);
		}
	}

	//每天只能领一次
	public bool canclaim()
	{
		// A claim is possible only when the count is not -1 and the stored date is not today's
		// short date string.
		return bonusday != -1 && PlayerPrefs.GetString("bonustime") != DateTime.Now.ToShortDateString();
	}

	public void OnClickclaimBtn(GameObject btn)
	{
		if (canclaim())
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_getdiamond);
			BonusData bd = bonusdata[bonusday % bonusdata.Count];
			GetRewards.addreward(bd.type, bd.num);
			if (MenuPlayerprefs.instance.bonusisfirst == 1)
			{
				MenuPlayerprefs.instance.save_multiple_bonus();
				// Clearing the flag means the first-claim gift is given once.
				MenuPlayerprefs.instance.setbonusfirst(0);
			}
			// Storing today's date is what blocks a second claim until the date changes.
			PlayerPrefs.SetString("bonustime", DateTime.Now.ToShortDateString());
			MenuPlayerprefs.instance.saveitemachi(15, 1);
			MenuUIController.instance.mainui.dis_dailyhint();
			disable();
		}
	}

	public void OnClickcloseBtn(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		disable();
	}

	public void disable()
	{
		NGUITools.SetActive(uiobj, false);
		MenuBackController.instance.BackMenuUIstate();
	}
}
