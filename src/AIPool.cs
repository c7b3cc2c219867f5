/*
 * Keeps one list of every enemy unit spawned in a battle and reuses switched-off units before
 * instantiating new prefabs. Every create method goes through getAI, which finds or makes a unit,
 * and then spawn, which places it, gives it an Attribute, switches it on and calls Reset_AI.
 * initinfo has to run first. Update scans the whole list each frame to drive HUD marks, pick the
 * player's target by its closeness to the screen centre, and report live plane and building counts
 * to the challenge modes.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敌人池: creates, finds and resets the enemy units of a battle. A unit's TypeIndex is its place
/// in ailist; units that are switched off (disabled, or dead and gone) are handed out again for
/// the same prefab. Each frame it shows their markers, picks the player's gun and missile target
/// and tells the challenge tasks how many are left.
/// </summary>
public class AIPool : MonoBehaviour
{
	public static AIPool instance;

	public GameObject planeobj;				//挑战模式的敌机
	public List<GameObject> npcobj;			//DataNPC 的序号 → prefab
	public List<GameObject> buildobj;		//建筑 ID → prefab
	public List<GameObject> shipobj;		//军舰 ID → prefab
	/// <summary>
	/// Each unit's TypeIndex equals its position here, because getAI sets TypeIndex to the count
	/// just before adding it. Nothing in this class removes units, so killer and selfindex values
	/// stay valid as indexes.
	/// </summary>
	public List<AIController> ailist = new List<AIController>();

	float fightdistance;
	Transform player;
	AIController tempai;
	Vector3 screenpos;
	float centerdis;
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

	/// <summary>
	/// Must run before the first unit is created: getAI copies fightdistance and player into a unit
	/// only when it instantiates it, so reused units keep the values they were given at creation.
	/// </summary>
	public void initinfo(float fightdistance, Transform player)
	{
		this.fightdistance = fightdistance;
		this.player = player;
		minimapcontroller.instance.findlist_init();
	}

	//生成
	public void creat_AI(NPC_ID_num npc)
	{
		// One attribute row, found through the NPC row's attribute_id, is shared by all npc.num
		// units; pos_rot needs at least npc.num entries.
		Attribute att = DataController.instance.DataAttribute[DataController.instance.DataNPC[npc.ID].attribute_id];
		for (int i = 0; i < npc.num; i++)
		{
			spawn(getAI(npcobj[npc.ID]), npc.pos_rot[i].pos, npc.pos_rot[i].rot, att);
		}
	}

	public void creat_plane_fixed(int num, int attindex, List<PosRot> startpos)
	{
		for (int i = 0; i < num; i++)
		{
			spawn(getAI(planeobj), startpos[i].pos, startpos[i].rot, DataController.instance.DataAttribute[attindex]);
		}
	}

	public void creat_plane_random(Transform center, int num, int attindex)
	{
		for (int i = 0; i < num; i++)
		{
			tempai = getAI(planeobj);
			spawn(tempai, randompos(center), Vector3.zero, DataController.instance.DataAttribute[attindex]);
			tempai.m_transform.LookAt(center.position);
		}
	}

	public void init_build(int id, int num, Attribute att, List<PosRot> pos_rot)
	{
		for (int i = 0; i < num; i++)
		{
			spawn(getAI(buildobj[id]), pos_rot[i].pos, pos_rot[i].rot, att);
		}
	}

	public void init_aiship(int id, int num, Attribute att, List<PosRot> pos_rot)
	{
		for (int i = 0; i < num; i++)
		{
			spawn(getAI(shipobj[id]), pos_rot[i].pos, pos_rot[i].rot, att);
		}
	}

	//航母放飞被击落的飞机, take_off 会重置它
	public AIController ship_creat_plane()
	{
		// Returns the first plane that has died and been switched off, without resetting it; when
		// no such plane is waiting it returns null.
		for (int i = 0; i < ailist.Count; i++)
		{
			if (ailist[i].ai_type == AI_TYPE.aiplane && ailist[i].isdie && !ailist[i].gameObject.activeSelf)
			{
				return ailist[i];
			}
		}
		return null;
	}

	//关着的同种单位再用, 没有就新造一个
	AIController getAI(GameObject obj)
	{
		// A switched-off unit is reused only if its name matches the prefab. Naming new units
		// after the prefab below is what makes this match, since Instantiate appends (Clone) to
		// the name.
		for (int i = 0; i < ailist.Count; i++)
		{
			if (!ailist[i].gameObject.activeSelf && ailist[i].name == obj.name)
			{
				return ailist[i];
			}
		}
		tempai = (Instantiate(obj) as GameObject).GetComponent<AIController>();
		tempai.name = obj.name;
		tempai.TypeIndex = ailist.Count;
		tempai.minimapindex = 0;
		// Counts the units of the same kind (plane, ship or other) already in the list; for
		// example, the third ship created gets 2.
		for (int i = 0; i < ailist.Count; i++)
		{
			if (iskind(ailist[i].ai_type, kindof(tempai.ai_type)))
			{
				tempai.minimapindex++;
			}
		}
		tempai.FightDistance = fightdistance;
		tempai.playertra = player;
		tempai.playerbulletspeed = plane_smothfollow.instance.machinespeed;
		ailist.Add(tempai);
		return tempai;
	}

	void spawn(AIController ai, Vector3 pos, Vector3 rot, Attribute att)
	{
		// Position, rotation and Cur_att are set before activation and Reset_AI, because an
		// AI_plane's reset reads Cur_att and, on its first init, takes its patrol point from the
		// current position.
		ai.transform.position = pos;
		ai.transform.eulerAngles = rot;
		ai.Cur_att = att;
		UnityVersionUtil.SetActiveRecursive(ai.gameObject, true);
		ai.Reset_AI();
	}

	//玩家周围 1000-1500 米, 高度 600-1000
	public static Vector3 randompos(Transform center)
	{
		float angle = Random.Range(0f, 360f) * Mathf.Deg2Rad;
		// Horizontal offset of 1000 to 1500 m at a random heading; the height is then set
		// absolutely, not relative to center.
		Vector3 pos = center.position + new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle)) * Random.Range(1000f, 1500f);
		pos.y = Random.Range(600f, 1000f);
		return pos;
	}

	public void EnableAllAI()
	{
		for (int i = 0; i < ailist.Count; i++)
		{
			if (!ailist[i].isdie)
			{
				UnityVersionUtil.SetActiveRecursive(ailist[i].gameObject, true);
			}
		}
	}

	public void DisableAllAI()
	{
		for (int i = 0; i < ailist.Count; i++)
		{
			UnityVersionUtil.SetActiveRecursive(ailist[i].gameObject, false);
		}
	}

	//被击落的飞机在玩家周围重生
	public void aiplane_reset(Transform player)
	{
		for (int i = 0; i < ailist.Count; i++)
		{
			tempai = ailist[i];
			if (tempai.ai_type == AI_TYPE.aiplane && tempai.isdie && !tempai.gameObject.activeSelf)
			{
				spawn(tempai, randompos(player), Vector3.zero, tempai.Cur_att);
				tempai.m_transform.LookAt(player.position);
			}
		}
	}

	//目标: 最近的活着的单位, isplane 只找飞机, 自相残杀时不找自己
	public AIController calaitarget(Vector3 pos, bool isplane, int selfindex, bool isinjury)
	{
		AIController target = null;
		mindis = float.MaxValue;
		for (int i = 0; i < ailist.Count; i++)
		{
			tempai = ailist[i];
			// Skips dead or switched-off units, non-planes when isplane is set, and the asking
			// unit itself when isinjury is set. On a tie the earlier unit wins, because the test
			// is strictly less-than.
			if (!isalive(tempai) || (isplane && tempai.ai_type != AI_TYPE.aiplane) || (isinjury && tempai.TypeIndex == selfindex))
			{
				continue;
			}
			if (Vector3.Distance(pos, tempai.m_transform.position) < mindis)
			{
				mindis = Vector3.Distance(pos, tempai.m_transform.position);
				target = tempai;
			}
		}
		return target;
	}

	static bool isalive(AIController ai)
	{
		return ai.gameObject.activeSelf && !ai.isdie;
	}

	//战绩: 击杀记给开火的人, -1 是玩家
	public void check_fightinfo(AI_TYPE diedtype, int killer, int selfindex)
	{
		// -1 credits the player and 0 or more is an ailist index; any other negative killer is not
		// counted.
		if (killer == -1)
		{
			plane_smothfollow.instance.change_fightinfo(diedtype);
		}
		else if (killer >= 0)
		{
			ailist[killer].change_fightinfo(diedtype);
		}
	}

	public List<planefightinfo> GetFightInfo()
	{
		List<planefightinfo> infolist = new List<planefightinfo>();
		for (int i = 0; i < ailist.Count; i++)
		{
			if (ailist[i].ai_type == AI_TYPE.aiplane)
			{
				planefightinfo info = new planefightinfo();
				info.planeindex = ailist[i].TypeIndex;
				info.selfinfo = ailist[i].fightinfo;
				infolist.Add(info);
			}
		}
		return infolist;
	}

	//这一类一个都不剩: 0 全部, 1 飞机, 2 建筑, 3 军舰
	public bool check_list_num(int type)
	{
		for (int i = 0; i < ailist.Count; i++)
		{
			if (isalive(ailist[i]) && iskind(ailist[i].ai_type, type))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Kind codes for check_list_num and minimapindex: planes give 1, ships 3, and every other
	/// AI_TYPE (building, aibunker, aihgtw, aiboss, smallbuild) gives 2.
	/// </summary>
	public static int kindof(AI_TYPE aitype)
	{
		switch (aitype)
		{
			case AI_TYPE.aiplane:
				return 1;
			case AI_TYPE.aiship:
				return 3;
		}
		return 2;
	}

	public static bool iskind(AI_TYPE aitype, int type)
	{
		return type == 0 || kindof(aitype) == type;
	}

	//标记, 玩家的目标, 剩下的数目
	void Update()
	{
		plane_smothfollow follow = plane_smothfollow.instance;
		int planenum = 0;
		int buildnum = 0;
		follow.curAI = null;
		follow.curAIList.Clear();
		mindis = float.MaxValue;
		for (int i = 0; i < ailist.Count; i++)
		{
			tempai = ailist[i];
			// Every unit's yellow missile frame is hidden first; only the chosen target shows it
			// again after the loop.
			UIController.instance.missileframe_yellow(Vector3.zero, tempai.TypeIndex, false);
			if (!isalive(tempai))
			{
				tempai.disappearhp_dir();
				tempai.disappearframe();
				tempai.minimapflag_dis();
				continue;
			}
			if (tempai.ai_type == AI_TYPE.aiplane)
			{
				planenum++;
			}
			else if (tempai.ai_type != AI_TYPE.aiship)
			{
				buildnum++;
			}
			tempai.showHPanddir();
			tempai.minimapflag();
			screenpos = follow.mainCam.WorldToScreenPoint(tempai.bodyself.position);
			// A unit is a candidate only when it is in front of the camera (z > 0), inside the
			// screen rectangle and within fightdistance of the player.
			if (screenpos.z > 0 && screenpos.x > 0 && screenpos.y > 0 && screenpos.x < Screen.width && screenpos.y < Screen.height
				&& Vector3.Distance(player.position, tempai.bodyself.position) < fightdistance)
			{
				tempai.showframe();
				follow.curAIList.Add(tempai);
				// The candidate nearest the screen centre wins. For example, on 1920x1080 a unit
				// at (1000,600) is about 72 px from the centre and beats one at (700,540), which
				// is 260 px away.
				centerdis = Vector2.Distance(new Vector2(screenpos.x, screenpos.y), new Vector2(Screen.width / 2f, Screen.height / 2f));
				if (centerdis < mindis)
				{
					mindis = centerdis;
					follow.curAI = tempai;
				}
			}
			else
			{
				tempai.disappearframe();
			}
		}
		follow.missileCurAi = follow.curAI;
		if (follow.curAI != null)
		{
			follow.curAI.showAim_ai();
			follow.curAI.showMissileAI_yellow();
		}
		else
		{
			UIController.instance.setAIaim(Vector3.zero, false, AI_TYPE.aiplane);
		}
		// Each challenge script is told its count only when that script exists.
		if (SurvivalChanllenge.instance != null)
		{
			SurvivalChanllenge.instance.CheckNum(planenum);
		}
		if (DefendTheBase.instance != null)
		{
			DefendTheBase.instance.CheckbuildNum(buildnum);
		}
	}
}
