/*
 * Shows what one of a big level's two star boxes holds (boxone when isone is true) and hides slots
 * beyond the box's items. The static addreward hands out one reward through MenuPlayerprefs, using
 * the same type numbers that index flagname.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 获取奖励 screen: what a big level's star box gave (id: big level, isone: its first box).
/// </summary>
public class GetRewards : MonoBehaviour
{
	public UIEventListener okbtn;
	public GameObject[] itemobj;
	public UISprite[] flagsp;
	public UILabel[] numlabels;

	private GameObject uiobj;
	//奖励类型: 0金币 1钻石 2能量 3宝箱
	public static string[] flagname = { "CZ_jinBi_02", "GY_zuanShi_01", "GY_tiLi_01", "GY_baoXiang_01" };

	void Start()
	{
		okbtn.onClick = OnClickokBtn;
	}

	public void enable(int id, bool isone)
	{
		if (uiobj == null)
		{
			uiobj = gameObject;
		}
		NGUITools.SetActive(uiobj, true);
		LevelBox box = MenuUIController.instance.levelui.biglevels[id].levelbox;
		List<RewardItem> items = isone ? box.boxone : box.boxtwo;
		for (int i = 0; i < itemobj.Length; i++)
		{
			if (i < items.Count)
			{
				NGUITools.SetActive(itemobj[i], true);
				// typeid indexes flagname, so it must be 0 to 3; items beyond itemobj.Length are
				// not shown.
				flagsp[i].spriteName = flagname[items[i].typeid];
				numlabels[i].text = "" + items[i].num;
			}
			else
			{
				NGUITools.SetActive(itemobj[i], false);
			}
		}
	}

	//按类型发放奖励
	public static void addreward(int typeid, int num)
	{
		// Any typeid other than 0 to 3 gives nothing.
		switch (typeid)
		{
			case 0:
				MenuPlayerprefs.instance.AddMoney(num);
				break;
			case 1:
				MenuPlayerprefs.instance.AddDiamond(num);
				break;
			case 2:
				MenuPlayerprefs.instance.AddEnergy(num);
				break;
			case 3:
				MenuPlayerprefs.instance.Addbox(num);
				break;
		}
	}

	public void OnClickokBtn(GameObject btn)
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
