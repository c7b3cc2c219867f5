using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Editor tool: writes one step's positions from its child markers when isrunflag is set.
/// </summary>
[ExecuteInEditMode]
public class editsteppos : MonoBehaviour
{
	public DataController alldata;
	public bool isrunflag = false;
	public int stepindex;	//DataStep中的行

	void Update()
	{
		if (isrunflag)
		{
			isrunflag = false;
			// Needs a scene object named "DataController", as EditChaMode does.
			alldata = GameObject.Find("DataController").GetComponent<DataController>();
			readinfo();
		}
	}

	/// <summary>
	/// "despos" gives the step's target point. Under "enemy" and "fri", the n-th child is the n-th
	/// group of the step's enemy_id_num or fri_id_num, and its children are that group's start
	/// points. IDs and numbers are left as they are; other names are ignored.
	/// </summary>
	public void readinfo()
	{
		GameStep step = alldata.DataStep[stepindex];
		foreach (Transform child in transform)
		{
			switch (child.name)
			{
			case "despos":
				step.despos = child.position;
				break;
			case "enemy":
				readgroups(child, step.enemy_id_num);
				break;
			case "fri":
				readgroups(child, step.fri_id_num);
				break;
			}
		}
		print(name + " -> DataStep[" + stepindex + "]: despos " + step.despos);
	}

	void readgroups(Transform groups, List<NPC_ID_num> npcs)
	{
		for (int i = 0; i < groups.childCount; i++)
		{
			npcs[i].pos_rot = new List<PosRot>();
			foreach (Transform point in groups.GetChild(i))
			{
				PosRot pr = new PosRot();
				pr.pos = point.position;
				pr.rot = point.eulerAngles;
				npcs[i].pos_rot.Add(pr);
			}
		}
	}
}
