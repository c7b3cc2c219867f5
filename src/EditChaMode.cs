/*
 * When isrunflag is set, reads the marker children of this object into a GameChaInfo. It stores
 * the result in one challenge entry of the scene's DataController, chosen by challmode and indexed
 * by modetype.
 */
using UnityEngine;
[ExecuteInEditMode]
    public class EditChaMode : MonoBehaviour {
	public DataController alldata;
	public bool isrunflag=false;
	public int challmode;
	public int modetype;
	public GameChaInfo tempgcinfo;
	// Update is called once per frame
	void Update () {
		if (isrunflag) {
			isrunflag=false;
			// Looks DataController up by GameObject name on every run rather than relying on the
			// inspector value.
			alldata=GameObject.Find("DataController").GetComponent<DataController>();
			readinfo();
		}
	}
	/// <summary>
	/// Reads a laid-out map from the children of tra (editlevel reads a level's map the same way).
	/// </summary>
	public static GameChaInfo readmap(Transform tra)
	{
		GameChaInfo tempgcinfo = new GameChaInfo ();
		tempgcinfo.start_pr = new PosRot ();
		// -1 marks a base or island kind with no matching child.
		tempgcinfo.island = -1;
		tempgcinfo.jidi1id = -1;
		tempgcinfo.jidi2id = -1;
		// Only direct children are read. When several AI_JD or Fri_JD markers exist, the last one
		// in order sets the id.
		foreach (Transform child in tra) {
			switch(child.name)
			{
				default:
				break;
			case "00_player":
				tempgcinfo.start_pr.pos=child.transform.position;
				tempgcinfo.start_pr.rot=child.transform.eulerAngles;
				break;
			case "center":
				tempgcinfo.center=child.transform.position;
				break;
			case "AI_JD_1":
				tempgcinfo.jidi2id=0;
				break;
			case "AI_JD_2":
				tempgcinfo.jidi2id=1;
				break;
			case "Fri_JD_1":
				tempgcinfo.jidi1id=2;
				break;
			case "Fri_JD_2":
				tempgcinfo.jidi1id=3;
				break;
			case "AI_JD_3":
				tempgcinfo.jidi2id=4;
				break;
			case "AI_JD_4":
				tempgcinfo.jidi2id=5;
				break;
			case "bigisland_single":
				tempgcinfo.island=0;
				break;
			case "qundao_single":
				tempgcinfo.island=1;
				break;
			case "island_double":
				tempgcinfo.island=2;
				break;
			}
		}
		return tempgcinfo;
	}
	public void readinfo()
	{
		tempgcinfo = readmap(transform);
		// 0 is tdm, 1 sur, 2 dtb and 3 ffa; any other value stores nothing.
		switch(challmode)
		{
		case 0:	//tdm
			alldata.tdmdata[modetype].gcinfo=tempgcinfo;
			break;
		case 1:	//sur
			alldata.surdata[modetype].gcinfo=tempgcinfo;
			break;
		case 2:	//dtb
			alldata.dtbdata[modetype].gcinfo=tempgcinfo;
			break;
		case 3:	//ffa
			alldata.ffadata[modetype].gcinfo=tempgcinfo;
			break;
		}
	}
}
