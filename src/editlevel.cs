using UnityEngine;

/// <summary>
/// Editor tool: writes one level from its child markers when isrunflag is set.
/// </summary>
[ExecuteInEditMode]
public class editlevel : MonoBehaviour
{
	public DataController alldata;
	public bool isrunflag = false;
	public int levelindex;	//DataLevel中的行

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
	/// Island, bases, centre and player start from the children's names, as EditChaMode reads a
	/// challenge; the level's steps, stars and rewards are left as they are.
	/// </summary>
	public void readinfo()
	{
		GameChaInfo tempmap = EditChaMode.readmap(transform);
		GameLevel level = alldata.DataLevel[levelindex];
		level.island = tempmap.island;
		level.jidi1id = tempmap.jidi1id;
		level.jidi2id = tempmap.jidi2id;
		level.center = tempmap.center;
		level.start_pr = tempmap.start_pr;
		print(name + " -> DataLevel[" + levelindex + "]: island " + level.island + ", bases " + level.jidi1id + "/" + level.jidi2id + ", start " + level.start_pr.pos);
	}
}
