/*
 * Drives one weapon tab of the upgrade screen for the plane given to enable. weapontype picks the
 * data table, lock array, equip slot and save calls used by the helper switches; any value above 3
 * falls to the lure missiles. Each row shows name, level and a lock or equipped flag. The info
 * panel shows the selected item's price and why it can't be equipped. Buttons pay through
 * MenuPlayerprefs, save, then redraw the changed rows and the panel.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Item list of one weapon tab on the upgrade screen.
/// </summary>
public class WeaponItem : MonoBehaviour
{
	/// <summary>
	/// Also the slot number checked against plane_buy.weapons: the plane carries types below its
	/// weapons count.
	/// </summary>
	public int weapontype;				//0装甲 1机炮 2长炮 3多联装 4诱导弹
	/// <summary>
	/// Button i, itemlabel[i] and itemflag[i] all stand for row i of the chosen table, so the
	/// arrays must line up with it.
	/// </summary>
	public UIEventListener[] itembtn;	//每件武器一个
	public UILabel[] itemlabel;
	public UISprite[] itemflag;			//锁或已装备
	public UIScrollBar itemscroll;

	//选中武器的信息
	public UILabel namelabel;
	public UILabel levellabel;
	public UILabel hintlabel;
	public UISprite priceflag;
	public UILabel pricelabel;
	public UIEventListener upgradebtn;	//解锁或升级
	public UILabel upgradelabel;
	public UIEventListener equipbtn;

	int CurPlane;
	/// <summary>
	/// Index of the selected row; the upgrade and equip buttons act on it.
	/// </summary>
	int curitem;

	void Start()
	{
		for (int i = 0; i < itembtn.Length; i++)
		{
			itembtn[i].onClick = OnClickitemBtn;
		}
		upgradebtn.onClick = OnClickupgradeBtn;
		equipbtn.onClick = OnClickequipBtn;
	}

	public void enable(int planeindex)
	{
		CurPlane = planeindex;
		// Saved store data is read again first, so levels, locks and equipment shown are current.
		MenuPlayerprefs.instance.readStoreData();
		for (int i = 0; i < itembtn.Length; i++)
		{
			showitem(i);
		}
		// 默认选中已装备的武器
		curitem = getequiped();
		// getequiped returns -1 for an empty slot, so the first item is selected then.
		if (curitem < 0)
		{
			curitem = 0;
		}
		showinfo();
	}

	public void resetScroll()
	{
		itemscroll.value = 0;
	}

	void showitem(int index)
	{
		weaponlock wl = getlocks()[index];
		itemlabel[index].text = getdatas()[index].name + " Lv." + wl.curlv;
		// A locked item shows the lock even if it is also the equipped one.
		if (wl.islock == 1)
		{
			itemflag[index].enabled = true;
			itemflag[index].spriteName = "QH_suo";
		}
		else if (index == getequiped())
		{
			itemflag[index].enabled = true;
			itemflag[index].spriteName = "QH_zhuangBei";
		}
		else
		{
			itemflag[index].enabled = false;
		}
	}

	void showinfo()
	{
		weapon_buy wb = getdatas()[curitem];
		weaponlock wl = getlocks()[curitem];
		plane_buy pb = MenuDataController.instance.PlaneData[CurPlane];
		namelabel.text = wb.name;
		levellabel.text = "Lv." + wl.curlv + "/" + wb.maxlv;
		if (wl.islock == 1)
		{
			upgradelabel.text = "Unlock";
			// unlocktype 0 pays in diamonds, any other value in gold.
			priceflag.spriteName = (wb.unlocktype == 0) ? "GY_zuanShi_01" : "CZ_jinBi_02";
			pricelabel.text = "" + wb.unlocknum;
		}
		else if (wl.curlv < wb.maxlv)
		{
			upgradelabel.text = "Upgrade";
			priceflag.spriteName = "CZ_jinBi_02";
			// Upgrades are always paid in gold.
			pricelabel.text = "" + upgradeprice(wb, wl);
		}
		else
		{
			upgradelabel.text = "Max";
			priceflag.spriteName = "";
			pricelabel.text = "";
		}
		// 飞机挂不了这类武器或等级不够时不能装备
		if (weapontype + 1 > pb.weapons)
		{
			hintlabel.text = "\"" + pb.name + "\" can't carry it.";
		}
		else if (wb.planelevel > pb.level)
		{
			hintlabel.text = "Fighter level " + wb.planelevel + " required.";
		}
		else
		{
			hintlabel.text = "";
		}
	}

	//每升一级价格增加
	int upgradeprice(weapon_buy wb, weaponlock wl)
	{
		// Example: upgradenum 100 at curlv 2 costs 300, and the next level costs 400.
		return wb.upgradenum * (wl.curlv + 1);
	}

	public void OnClickitemBtn(GameObject btn)
	{
		for (int i = 0; i < itembtn.Length; i++)
		{
			// The clicked object is matched against itembtn; a click from anything else changes
			// nothing.
			if (itembtn[i].gameObject == btn)
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
				curitem = i;
				showinfo();
				break;
			}
		}
	}

	public void OnClickupgradeBtn(GameObject btn)
	{
		weapon_buy wb = getdatas()[curitem];
		weaponlock wl = getlocks()[curitem];
		if (wl.islock == 1)
		{
			// DecDiamond and DecMoney report whether the price was taken. On false nothing is
			// unlocked, and enable_chargeui gets 1 for diamonds or 0 for gold.
			bool ispay = (wb.unlocktype == 0) ? MenuPlayerprefs.instance.DecDiamond(wb.unlocknum) : MenuPlayerprefs.instance.DecMoney(wb.unlocknum);
			if (!ispay)
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);
				MenuUIController.instance.enable_chargeui((wb.unlocktype == 0) ? 1 : 0);
				return;
			}
			MonoInstance<AudioController>.instance.play(AudioType.UI_BUY);
			unlockweapon(curitem);
			MenuPlayerprefs.instance.saveitemachi(3, 1);
		}
		else if (wl.curlv < wb.maxlv)
		{
			if (!MenuPlayerprefs.instance.DecMoney(upgradeprice(wb, wl)))
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);
				MenuUIController.instance.enable_chargeui(0);
				return;
			}
			MonoInstance<AudioController>.instance.play(AudioType.UI_BUY);
			// The level rises only after the gold is taken, and is saved at once.
			wl.curlv++;
			saveweapon(curitem, wl);
			//成就和每日任务: 升级武器
			MenuPlayerprefs.instance.saveitemachi(4, 1);
			MenuPlayerprefs.instance.savedailytask(3);
		}
		else
		{
			// At max level only a sound plays and nothing is redrawn.
			MonoInstance<AudioController>.instance.play(AudioType.UI_pophit);
			return;
		}
		// Only the changed row and the panel are redrawn.
		showitem(curitem);
		showinfo();
	}

	public void OnClickequipBtn(GameObject btn)
	{
		weapon_buy wb = getdatas()[curitem];
		plane_buy pb = MenuDataController.instance.PlaneData[CurPlane];
		// The same two plane checks as showinfo's hint, plus the lock; any failure plays a sound
		// and keeps the old equipment.
		if (getlocks()[curitem].islock == 1 || weapontype + 1 > pb.weapons || wb.planelevel > pb.level)
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_pophit);
			return;
		}
		if (curitem != getequiped())
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_equiped);
			// The old index is read before equipping so its row can drop the equipped flag.
			int old = getequiped();
			equipweapon(curitem);
			// old is -1 when the slot was empty, and there is no row to redraw then.
			if (old >= 0)
			{
				showitem(old);
			}
			showitem(curitem);
		}
	}

	weaponlock[] getlocks()
	{
		switch (weapontype)
		{
		case 0:
			return MenuPlayerprefs.instance.armourlock;
		case 1:
			return MenuPlayerprefs.instance.gunlock;
		case 2:
			return MenuPlayerprefs.instance.longlock;
		case 3:
			return MenuPlayerprefs.instance.multiplelock;
		// Type 4 and any larger value use the lure missile locks.
		default:
			return MenuPlayerprefs.instance.misslock;
		}
	}

	List<weapon_buy> getdatas()
	{
		switch (weapontype)
		{
		case 0:
			return MenuDataController.instance.ArmourData;
		case 1:
			return MenuDataController.instance.MachineGunData;
		case 2:
			return MenuDataController.instance.longmissileData;
		case 3:
			return MenuDataController.instance.MultipleData;
		default:
			return MenuDataController.instance.YoudaodanData;
		}
	}

	//当前飞机装备的武器, -1没有
	int getequiped()
	{
		DataSave_Plane ds = MenuPlayerprefs.instance.DS_Plane[CurPlane];
		switch (weapontype)
		{
		case 0:
			return ds.armourtype;
		case 1:
			return ds.guntype;
		case 2:
			return ds.longtype;
		case 3:
			return ds.multipletype;
		default:
			return ds.misstype;
		}
	}

	void saveweapon(int index, weaponlock wea)
	{
		switch (weapontype)
		{
		case 0:
			MenuPlayerprefs.instance.save_weapon_armour(index, wea);
			break;
		case 1:
			MenuPlayerprefs.instance.save_weapon_gun(index, wea);
			break;
		case 2:
			MenuPlayerprefs.instance.save_weapon_long(index, wea);
			break;
		case 3:
			MenuPlayerprefs.instance.save_weapon_multiple(index, wea);
			break;
		default:
			MenuPlayerprefs.instance.save_weapon_miss(index, wea);
			break;
		}
	}

	void unlockweapon(int index)
	{
		switch (weapontype)
		{
		case 0:
			MenuPlayerprefs.instance.unlock_armour(index);
			break;
		case 1:
			MenuPlayerprefs.instance.unlock_gun(index);
			break;
		case 2:
			MenuPlayerprefs.instance.unlock_long(index);
			break;
		case 3:
			MenuPlayerprefs.instance.unlock_multiple(index);
			break;
		default:
			MenuPlayerprefs.instance.unlock_miss(index);
			break;
		}
	}

	void equipweapon(int index)
	{
		switch (weapontype)
		{
		case 0:
			MenuPlayerprefs.instance.save_plane_armour(CurPlane, index);
			break;
		case 1:
			MenuPlayerprefs.instance.save_plane_gun(CurPlane, index);
			break;
		case 2:
			MenuPlayerprefs.instance.save_plane_long(CurPlane, index);
			break;
		case 3:
			MenuPlayerprefs.instance.save_plane_multiple(CurPlane, index);
			break;
		default:
			MenuPlayerprefs.instance.save_plane_miss(CurPlane, index);
			break;
		}
	}
}
