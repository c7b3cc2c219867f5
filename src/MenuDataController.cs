using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 菜单数据: plane, weapon, level and piece tables of the menu scene.
/// </summary>
public class MenuDataController : MonoBehaviour
{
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

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public List<BoxData> Getboxdata()
	{
		return null;
	}

	public PieceData Getpiece(int id)
	{
		return null;
	}

	public PieceData Getdroppiece(int id)
	{
		return null;
	}

	public List<PieceData> GetChallgePiece(int challindex)
	{
		return null;
	}

	//设置出战飞机的武器
	public void SetGlobalWeapon(int planeindex)
	{
	}
}
