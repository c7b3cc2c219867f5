using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敌人池: creates, finds and resets the enemy units of a battle.
/// </summary>
public class AIPool : MonoBehaviour
{
	public static AIPool instance;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public void initinfo(float fightdistance, Transform player)
	{
	}

	//生成
	public void creat_AI(NPC_ID_num npc)
	{
	}

	public void creat_plane_fixed(int num, int attindex, List<PosRot> startpos)
	{
	}

	public void creat_plane_random(Transform center, int num, int attindex)
	{
	}

	public void init_build(int id, int num, Attribute att, List<PosRot> pos_rot)
	{
	}

	public void init_aiship(int id, int num, Attribute att, List<PosRot> pos_rot)
	{
	}

	public AIController ship_creat_plane()
	{
		return null;
	}

	public void EnableAllAI()
	{
	}

	public void DisableAllAI()
	{
	}

	public void aiplane_reset(Transform player)
	{
	}

	//目标
	public AIController calaitarget(Vector3 pos, bool isplane, int selfindex, bool isinjury)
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
