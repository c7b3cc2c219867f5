/*
 * Keeps every friendly unit of a battle in frilist, a list that only grows. getFri reuses an
 * inactive unit whose name matches the prefab, or instantiates a new one, and spawn places the
 * unit, gives it an attribute, activates it and resets it. Entries are never removed, so a unit's
 * index is fixed and serves as its TypeIndex, as the killer index in check_fightinfo and as
 * planeindex in GetFightInfo. Update runs every frame to show or hide each unit's marks and to
 * report the living building count to DefendTheBase.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 友军池: creates, finds and resets the friendly units of a battle, as AIPool does for the enemy.
/// A unit's TypeIndex is its place in frilist.
/// </summary>
public class FriendPool : MonoBehaviour
{
	public static FriendPool instance;

	public GameObject planeobj;				//挑战模式的友机
	public List<GameObject> npcobj;			//DataNPC 的序号 → prefab
	public List<GameObject> buildobj;		//建筑 ID → prefab
	public List<GameObject> shipobj;		//军舰 ID → prefab
	public List<Fri_AIController> frilist = new List<Fri_AIController>();

	Fri_AIController tempfri;
	float mindis;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	//生成
	public void creat_AI_Fri(NPC_ID_num npc)
	{
		// The attribute is read once and shared by every copy. npc.ID indexes both DataNPC and
		// npcobj, and pos_rot needs at least num entries.
		Attribute att = DataController.instance.DataAttribute[DataController.instance.DataNPC[npc.ID].attribute_id];
		for (int i = 0; i < npc.num; i++)
		{
			spawn(getFri(npcobj[npc.ID]), npc.pos_rot[i].pos, npc.pos_rot[i].rot, att);
		}
	}

	public void creat_plane_random(Transform center, int num, int attindex)
	{
		for (int i = 0; i < num; i++)
		{
			tempfri = getFri(planeobj);
			// Each plane is spawned with zero rotation, then LookAt turns it to face the centre.
			spawn(tempfri, AIPool.randompos(center), Vector3.zero, DataController.instance.DataAttribute[attindex]);
			tempfri.m_transform.LookAt(center.position);
		}
	}

	public void init_build(int id, int num, Attribute att, List<PosRot> pos_rot)
	{
		for (int i = 0; i < num; i++)
		{
			spawn(getFri(buildobj[id]), pos_rot[i].pos, pos_rot[i].rot, att);
		}
	}

	public void init_friship(int id, int num, Attribute att, List<PosRot> pos_rot)
	{
		for (int i = 0; i < num; i++)
		{
			spawn(getFri(shipobj[id]), pos_rot[i].pos, pos_rot[i].rot, att);
		}
	}

	//航母放飞被击落的飞机, take_off 会重置它
	public Fri_AIController ship_creat_plane()
	{
		for (int i = 0; i < frilist.Count; i++)
		{
			// Returns the first shot-down plane that is also inactive, or null; the unit is not
			// placed or activated here.
			if (frilist[i].fri_type == AI_TYPE.aiplane && frilist[i].isdie && !frilist[i].gameObject.activeSelf)
			{
				return frilist[i];
			}
		}
		return null;
	}

	Fri_AIController getFri(GameObject obj)
	{
		for (int i = 0; i < frilist.Count; i++)
		{
			// Only inactive units are reused, matched by name. The rename below strips the
			// "(Clone)" suffix that Instantiate adds, so this comparison can find the new unit
			// later.
			if (!frilist[i].gameObject.activeSelf && frilist[i].name == obj.name)
			{
				return frilist[i];
			}
		}
		tempfri = (Instantiate(obj) as GameObject).GetComponent<Fri_AIController>();
		tempfri.name = obj.name;
		tempfri.TypeIndex = frilist.Count;
		tempfri.minimapindex = 0;
		// minimapindex counts the units already in frilist of the new unit's kind: with two planes
		// and one building listed, a new plane gets 2.
		for (int i = 0; i < frilist.Count; i++)
		{
			if (AIPool.iskind(frilist[i].fri_type, AIPool.kindof(tempfri.fri_type)))
			{
				tempfri.minimapindex++;
			}
		}
		frilist.Add(tempfri);
		return tempfri;
	}

	void spawn(Fri_AIController fri, Vector3 pos, Vector3 rot, Attribute att)
	{
		fri.transform.position = pos;
		fri.transform.eulerAngles = rot;
		// Cur_att is set and the object activated before Reset_Fri_AI is called.
		fri.Cur_att = att;
		UnityVersionUtil.SetActiveRecursive(fri.gameObject, true);
		fri.Reset_Fri_AI();
	}

	public void EnableAllFri()
	{
		for (int i = 0; i < frilist.Count; i++)
		{
			if (!frilist[i].isdie)
			{
				UnityVersionUtil.SetActiveRecursive(frilist[i].gameObject, true);
			}
		}
	}

	public void DisableAllFri()
	{
		for (int i = 0; i < frilist.Count; i++)
		{
			UnityVersionUtil.SetActiveRecursive(frilist[i].gameObject, false);
		}
	}

	//被击落的友机在玩家周围重生
	public void friplane_reset(Transform player)
	{
		for (int i = 0; i < frilist.Count; i++)
		{
			tempfri = frilist[i];
			if (tempfri.fri_type == AI_TYPE.aiplane && tempfri.isdie && !tempfri.gameObject.activeSelf)
			{
				spawn(tempfri, AIPool.randompos(player), Vector3.zero, tempfri.Cur_att);
				tempfri.m_transform.LookAt(player.position);
			}
		}
	}

	//目标: 最近的活着的友军, isplane 只找飞机
	public Fri_AIController calfirhttarget(Vector3 pos, bool isplane)
	{
		Fri_AIController target = null;
		mindis = float.MaxValue;
		for (int i = 0; i < frilist.Count; i++)
		{
			tempfri = frilist[i];
			// Ties keep the earlier unit because the distance test is strict; if no living unit
			// matches, the result is null.
			if (!isalive(tempfri) || (isplane && tempfri.fri_type != AI_TYPE.aiplane))
			{
				continue;
			}
			if (Vector3.Distance(pos, tempfri.m_transform.position) < mindis)
			{
				mindis = Vector3.Distance(pos, tempfri.m_transform.position);
				target = tempfri;
			}
		}
		return target;
	}

	static bool isalive(Fri_AIController fri)
	{
		return fri.gameObject.activeSelf && !fri.isdie;
	}

	//战绩: 击杀记给开火的人, -1 是玩家
	public void check_fightinfo(AI_TYPE diedtype, int killer, int selfindex)
	{
		// A killer of -1 credits the player, 0 or more credits frilist[killer], and any lower
		// value credits nobody.
		if (killer == -1)
		{
			plane_smothfollow.instance.change_fightinfo(diedtype);
		}
		else if (killer >= 0)
		{
			frilist[killer].change_fightinfo(diedtype);
		}
	}

	public List<planefightinfo> GetFightInfo()
	{
		List<planefightinfo> infolist = new List<planefightinfo>();
		for (int i = 0; i < frilist.Count; i++)
		{
			if (frilist[i].fri_type == AI_TYPE.aiplane)
			{
				planefightinfo info = new planefightinfo();
				info.planeindex = frilist[i].TypeIndex;
				// FightInfo is a class, so selfinfo refers to the unit's own record, not a copy.
				info.selfinfo = frilist[i].fightinfo;
				infolist.Add(info);
			}
		}
		return infolist;
	}

	//这一类一个都没死: 0 全部, 1 飞机, 2 建筑, 3 军舰
	public bool check_list_num(int type)
	{
		// An empty frilist returns true.
		for (int i = 0; i < frilist.Count; i++)
		{
			if (frilist[i].isdie && AIPool.iskind(frilist[i].fri_type, type))
			{
				return false;
			}
		}
		return true;
	}

	//标记和剩下的建筑
	void Update()
	{
		int buildnum = 0;
		for (int i = 0; i < frilist.Count; i++)
		{
			tempfri = frilist[i];
			if (!isalive(tempfri))
			{
				// Dead or inactive units have their HP mark and minimap icon hidden and are left
				// out of the building count.
				tempfri.disappearhp_dir();
				tempfri.minimapdis();
				continue;
			}
			if (AIPool.kindof(tempfri.fri_type) == 2)
			{
				buildnum++;
			}
			tempfri.showHPanddir();
			tempfri.minimapshow();
		}
		if (DefendTheBase.instance != null)
		{
			DefendTheBase.instance.CheckbuildNum_fri(buildnum);
		}
	}
}
