using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 关卡步骤: its type (0 takeoff, 1 fight, 2 landing, 3 fly to, 4 survival, 5 hide), goal and units.
/// </summary>
[System.Serializable]
public class GameStep
{
	public int ID;
	public int steptype;
	public Vector3 despos;		//目标点
	public string hitinfo;		//提示
	public float timelimit;
	public List<NPC_ID_num> enemy_id_num = new List<NPC_ID_num>();
	public List<NPC_ID_num> fri_id_num = new List<NPC_ID_num>();
}
