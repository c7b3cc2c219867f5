/*
 * Holds the menu scene's tables, which are set in the Inspector, and answers other screens from
 * them. It gives out copies of the box table, piece rows by plane number, and the pieces a
 * challenge difficulty awards. SetGlobalWeapon joins these tables with the saved equipment and
 * upgrade levels in MenuPlayerprefs. It writes the resulting weapon and health values into
 * GlobalInf.CurPlayerAtt for the coming battle.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 菜单数据: plane, weapon, level and piece tables of the menu scene.
/// </summary>
public class MenuDataController : MonoBehaviour
{
	/// <summary>
	/// Only the first Awake sets it; a later copy leaves the first instance in place.
	/// </summary>
	public static MenuDataController instance;

	public List<plane_buy> PlaneData;
	public List<weapon_buy> ArmourData;		//装甲
	public List<weapon_buy> MachineGunData;	//机炮
	public List<weapon_buy> longmissileData;	//长炮
	public List<weapon_buy> MultipleData;		//多联装
	public List<weapon_buy> YoudaodanData;	//诱导弹
	public List<levellock> levellockinfo;
	public List<level_info> levelinfo;
	public List<LevelStar> starinfo;
	public List<PieceData> piecedata;
	public List<BoxData> boxdata;		//宝箱: 0钻石 1金币 2能量, 之后每个碎片一行
	/// <summary>
	/// Three entries per challenge in id order: challenge id c uses entries (c-6)*3 to (c-6)*3+2,
	/// one per difficulty.
	/// </summary>
	public int[] challpiece;		//挑战6-9每个难度奖励的碎片, -1没有

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	//BoxUI会改id, 所以给一份拷贝
	public List<BoxData> Getboxdata()
	{
		// Each row becomes a new BoxData with the four fields copied, so changes to the returned
		// items leave boxdata as it was.
		List<BoxData> result = new List<BoxData>();
		for (int i = 0; i < boxdata.Count; i++)
		{
			BoxData bd = new BoxData();
			bd.id = boxdata[i].id;
			bd.minnum = boxdata[i].minnum;
			bd.maxnum = boxdata[i].maxnum;
			bd.gailv = boxdata[i].gailv;
			result.Add(bd);
		}
		return result;
	}

	//获取碎片, id为飞机编号
	public PieceData Getpiece(int id)
	{
		// An id at or past the end of piecedata prints a message and returns null.
		if (id < piecedata.Count)
		{
			return piecedata[id];
		}
		else
		{
			print("not found piece!");
			return null;
		}
	}

	//关卡掉落的碎片
	public PieceData Getdroppiece(int id)
	{
		return Getpiece(id);
	}

	public List<PieceData> GetChallengePiece(int challindex)
	{
		List<PieceData> result = new List<PieceData>();
		// Example: challindex 7 runs i from 3 to 5; entries equal to -1 are skipped, so the list
		// can come back empty.
		for (int i = (challindex - 6) * 3; i < (challindex - 5) * 3; i++)
		{
			if (challpiece[i] != -1)
			{
				result.Add(Getpiece(challpiece[i]));
			}
		}
		return result;
	}

	//设置出战飞机的武器
	public void SetGlobalWeapon(int planeindex)
	{
		MenuPlayerprefs mp = MenuPlayerprefs.instance;
		// DS_Plane and PlaneData are both indexed by planeindex, the saved state and the table row
		// of the same plane.
		DataSave_Plane ds = mp.DS_Plane[planeindex];
		player_weapon w = new player_weapon();
		heal_att h = new heal_att();
		h.maxhp = PlaneData[planeindex].hp;
		// A type of -1 means the slot is empty; that part of w or h keeps the value it had when
		// constructed.
		if (ds.armourtype != -1)
		{
			// Lock arrays line up with the data tables, so one type index picks both the weapon
			// row and its saved upgrade level.
			h.def = weaponvalue(ArmourData[ds.armourtype], mp.armourlock[ds.armourtype]);
		}
		if (ds.guntype != -1)
		{
			weapon_buy wb = MachineGunData[ds.guntype];
			w.machgun = weaponvalue(wb, mp.gunlock[ds.guntype]);
			w.machgun_pen = wb.pen;
			w.machgun_max = wb.max;
			w.machgun_fill_time = wb.filltime;
		}
		if (ds.longtype != -1)
		{
			weapon_buy wb = longmissileData[ds.longtype];
			w.missile = weaponvalue(wb, mp.longlock[ds.longtype]);
			w.missile_pen = wb.pen;
			w.missile_max = wb.max;
			w.missile_fill_time = wb.filltime;
		}
		if (ds.multipletype != -1)
		{
			weapon_buy wb = MultipleData[ds.multipletype];
			w.missile_duo = weaponvalue(wb, mp.multiplelock[ds.multipletype]);
			w.missile_duo_pen = wb.pen;
			w.missile_duo_max = wb.max;
			w.missile_duo_fill_time = wb.filltime;
		}
		if (ds.misstype != -1)
		{
			w.youdaodan = weaponvalue(YoudaodanData[ds.misstype], mp.misslock[ds.misstype]);
		}
		// Both objects are new on every call, so the previous plane's values are replaced whole
		// rather than merged.
		GlobalInf.CurPlayerAtt.curweapon = w;
		GlobalInf.CurPlayerAtt.curheal = h;
	}

	//武器值随升级增加
	int weaponvalue(weapon_buy wb, weaponlock wl)
	{
		// Example: value 20, lvadd 5 and curlv 3 give 20 + 15 = 35; at level 0 the base value is
		// used.
		return wb.value + wb.lvadd * wl.curlv;
	}
}
