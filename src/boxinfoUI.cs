/*
 * Fills the box contents screen each time it opens. The first three box rows become ranges of
 * diamonds, coins and energy, and the later rows add the names of pieces that can still drop.
 * Closing hides the screen and steps the menu state back through MenuBackController.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 宝箱说明 (box contents) screen.
/// </summary>
public class boxinfoUI : MonoBehaviour
{
	public UILabel infolabel;
	public UIEventListener closebtn;

	private GameObject uiobj;
	private string[] fixname = { "Diamonds", "Coins", "Energy" };

	void Start()
	{
		closebtn.onClick = OnClickcloseBtn;
	}

	public void enable()
	{
		if (uiobj == null)
		{
			uiobj = gameObject;
		}
		NGUITools.SetActive(uiobj, true);
		// 前三行是钻石金币能量, 之后是还能开出的碎片 (已用过的碎片不再掉落)
		List<BoxData> boxdata = MenuDataController.instance.Getboxdata();
		MenuPlayerprefs.instance.readbox();
		string str = "";
		for (int i = 0; i < 3; i++)
		{
			str += fixname[i] + " " + boxdata[i].minnum + "-" + boxdata[i].maxnum + "\n";
		}
		str += "Pieces:";
		for (int i = 3; i < boxdata.Count; i++)
		{
			// Box row i (from 3 on) pairs with pieceflag[i-3]; a piece is listed only if its
			// chance gailv is above zero and its flag is 0.
			if (boxdata[i].gailv > 0 && MenuPlayerprefs.instance.pieceflag[i - 3] == 0)
			{
				str += " \"" + MenuDataController.instance.Getpiece(boxdata[i].id).description + "\"";
			}
		}
		infolabel.text = str;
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
