using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 友军池: creates, finds and resets the friendly units of a battle.
/// </summary>
public class FriendPool : MonoBehaviour
{
	public static FriendPool instance;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	//生成
	public void creat_AI_Fri(NPC_ID_num npc)
	{
	}

	public void creat_plane_random(Transform center, int num, int attindex)
	{
	}

	public void init_build(int id, int num, Attribute att, List<PosRot> pos_rot)
	{
	}

	public void init_friship(int id, int num, Attribute att, List<PosRot> pos_rot)
	{
	}

	public Fri_AIController ship_creat_plane()
	{
		return null;
	}

	public void EnableAllFri()
	{
	}

	public void DisableAllFri()
	{
	}

	public void friplane_reset(Transform player)
	{
	}

	//目标
	public Fri_AIController calfirhttarget(Vector3 pos, bool isplane)
	{
		return null;
	}

	//战绩
	public void check_fightinfo(AI_TYPE diedtype, int killer, int selfindex)
	{
	}

	public List<planefightinfo> GetFightInfo()
	{
		return null;
	}

	public bool check_list_num(int type)
	{
		return false;
	}
}
