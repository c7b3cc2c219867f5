using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 关卡: map, the three step ids, the three star ids, rewards and drops.
/// </summary>
[System.Serializable]
public class GameLevel
{
	public int island = -1;
	public int jidi1id = -1;
	public int jidi2id = -1;
	public Vector3 center;
	public PosRot start_pr = new PosRot();
	public List<int> gamestepid = new List<int>();	//步骤ID
	public List<int> starid = new List<int>();		//星级ID
	public int success_exp;		//过关经验
	public int success_gold;	//过关金币
	public List<DropItem> dropitem = new List<DropItem>();
}
