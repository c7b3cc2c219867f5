/*
 * Builds the battle scene. Awake registers the first instance as a static singleton, sets the
 * frame rate and fly ranges, applies the first-game settings and picks the sky, fog, water and
 * light. Start then spawns the player plane and loads the island and bases, using the current
 * level's data in level mode or the challenge data picked by chanllengeid otherwise, and places
 * the player at the start position. init_jidi parents bases to the bigisland or smallisland
 * transforms that init_island sets, so the island must be built first.
 */
using System;
using UnityEngine;

public class SceneController : MonoBehaviour
{
	public static SceneController instance;

	public Transform IslandTra;

	public GameObject speedeffectobj;

	private GameObject tempobj;

	public Transform bigisland;

	public Transform smallisland;

	private JDController tempjd;

	private islandcon tempisland;

	private GameLevel curlevel;

	public PlayerAtt playeratt;

	public ctl_att[] playerCtlatt;

	public GameChaInfo curGCinfo;

	/// <summary>
	/// Prefab names under Resources/Player, indexed by planeindex from 0 to 9.
	/// </summary>
	private string[] playernames = new string[10] { "F4", "JAS39", "SU34", "Mirage2000", "LCA", "F15", "J20", "T50", "F22", "F35" };

	private int gamefirst;

	public bool isblue;

	public Material sky1;

	public Material sky2;

	public MeshRenderer watermesh;

	public Material water1;

	public Material water2;

	public Light mainlight;

	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		playeratt = GlobalInf.CurPlayerAtt;
		Application.targetFrameRate = 60;
		GlobalInf.flyrange_AI = 4000;
		GlobalInf.flyrange = 5000;
		// The gamefirst preference defaults to 1 when unset. First-game mode applies only to level
		// 0 in level mode: it turns off inverted control and swaps gravity control for button
		// control, saving both to PlayerPrefs.
		gamefirst = PlayerPrefs.GetInt("gamefirst", 1);
		if (gamefirst == 1)
		{
			if (GlobalInf.gamemode == TASKMODE.level && GlobalInf.CurrentLevel == 0)
			{
				GlobalInf.gamefirst = true;
				if (GlobalInf.isinverty)
				{
					PlayerPrefs.SetInt("isinverty", 0);
					GlobalInf.isinverty = false;
				}
				if (GlobalInf.PlaneCtrlType == PLANECTRLTYPE.GRAVITY)
				{
					GlobalInf.PlaneCtrlType = PLANECTRLTYPE.BUTTON;
					PlayerPrefs.SetInt("controltype", 0);
				}
			}
		}
		else
		{
			GlobalInf.gamefirst = false;
		}
		// Runs after GlobalInf.gamefirst is settled above, since the first game always gets the
		// blue sky.
		environmentSet();
	}

	private void Start()
	{
		CreatePlayer();
		if (GlobalInf.gamemode == TASKMODE.level)
		{
			curlevel = DataController.instance.DataLevel[GlobalInf.CurrentLevel];
			init_island(curlevel.island);
			init_jidi(curlevel.jidi1id);
			init_jidi(curlevel.jidi2id);
			GlobalInf.centerpoint = curlevel.center;
			PlaneMoveController.instance.init_posrot(curlevel.start_pr);
		}
		else
		{
			// Only challenge ids 6 to 9 assign curGCinfo, each reading its data by
			// chanllenge_mode; any other id keeps the curGCinfo already assigned.
			switch (GlobalInf.chanllengeid)
			{
			case 6:
				curGCinfo = DataController.instance.surdata[GlobalInf.chanllenge_mode].gcinfo;
				break;
			case 7:
				curGCinfo = DataController.instance.tdmdata[GlobalInf.chanllenge_mode].gcinfo;
				break;
			case 8:
				curGCinfo = DataController.instance.dtbdata[GlobalInf.chanllenge_mode].gcinfo;
				break;
			case 9:
				curGCinfo = DataController.instance.ffadata[GlobalInf.chanllenge_mode].gcinfo;
				break;
			}
			init_island(curGCinfo.island);
			init_jidi(curGCinfo.jidi1id);
			init_jidi(curGCinfo.jidi2id);
			GlobalInf.centerpoint = curGCinfo.center;
			PlaneMoveController.instance.init_posrot(curGCinfo.start_pr);
		}
	}

	public void CreatePlayer()
	{
		// The controller gets the control attributes for the plane index before the matching
		// prefab is spawned; the speed effect is a separate instance handed to the follow script.
		PlaneMoveController.instance.initinfo(playerCtlatt[GlobalInf.CurPlayerAtt.planeindex]);
		tempobj = Instantiate(Resources.Load("Player/" + playernames[GlobalInf.CurPlayerAtt.planeindex])) as GameObject;
		plane_smothfollow follow = tempobj.GetComponent<plane_smothfollow>();
		follow.init_plane();
		tempobj = Instantiate(speedeffectobj) as GameObject;
		follow.set_speedeffect(tempobj);
	}

	public void init_island(int islandtype)
	{
		switch (islandtype)
		{
		// -1 means no island and leaves bigisland and smallisland unchanged for init_jidi. At high
		// quality or above, islands 0 and 2 also get the big island's decoration objects attached
		// at its local origin.
		case -1:
			return;
		case 0:
			tempobj = Instantiate(Resources.Load("Island/bigisland_single")) as GameObject;
			break;
		case 1:
			tempobj = Instantiate(Resources.Load("Island/qundao_single")) as GameObject;
			break;
		case 2:
			tempobj = Instantiate(Resources.Load("Island/island_double")) as GameObject;
			break;
		}
		tempobj.transform.parent = IslandTra;
		tempisland = tempobj.GetComponent<islandcon>();
		bigisland = tempisland.big;
		smallisland = tempisland.small;
		if (GlobalInf.CurrentQuality >= GlobalInf.AppQuality.HighQuality)
		{
			if (islandtype == 0 || islandtype == 2)
			{
				tempobj = Instantiate(Resources.Load("Island/bigisland_objs")) as GameObject;
				tempobj.transform.parent = bigisland;
				tempobj.transform.localPosition = Vector3.zero;
				tempobj.transform.localRotation = Quaternion.Euler(Vector3.zero);
			}
		}
	}

	public void init_jidi(int jdtype)
	{
		// Bases are skipped for -1 and below high quality. Types 0 to 3 go on the big island and
		// types 4 and 5 on the small one, then setpos places them.
		if (jdtype == -1 || GlobalInf.CurrentQuality < GlobalInf.AppQuality.HighQuality)
		{
			return;
		}
		switch (jdtype)
		{
		case 0:
			tempobj = Instantiate(Resources.Load("JD/AI_JD_1")) as GameObject;
			tempobj.transform.parent = bigisland;
			break;
		case 1:
			tempobj = Instantiate(Resources.Load("JD/AI_JD_2")) as GameObject;
			tempobj.transform.parent = bigisland;
			break;
		case 2:
			tempobj = Instantiate(Resources.Load("JD/Fri_JD_1")) as GameObject;
			tempobj.transform.parent = bigisland;
			break;
		case 3:
			tempobj = Instantiate(Resources.Load("JD/Fri_JD_2")) as GameObject;
			tempobj.transform.parent = bigisland;
			break;
		case 4:
			tempobj = Instantiate(Resources.Load("JD/AI_JD_3")) as GameObject;
			tempobj.transform.parent = smallisland;
			break;
		case 5:
			tempobj = Instantiate(Resources.Load("JD/AI_JD_4")) as GameObject;
			tempobj.transform.parent = smallisland;
			break;
		}
		tempjd = tempobj.GetComponent<JDController>();
		tempjd.setpos();
	}

	private void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	public void environmentSet()
	{
		// Outside the first game, Range(0, 3) yields 0, 1 or 2 and only 2 picks the grey sky, so
		// the blue sky shows about two times in three.
		if (GlobalInf.gamefirst)
		{
			isblue = true;
		}
		else if (UnityEngine.Random.Range(0, 3) > 1)
		{
			isblue = false;
		}
		else
		{
			isblue = true;
		}
		if (isblue)
		{
			RenderSettings.skybox = sky1;
			RenderSettings.fogColor = new Color(0.8313726f, 0.8549019f, 0.9019608f);
			RenderSettings.fogStartDistance = 5000f;
			watermesh.sharedMaterial = water1;
			mainlight.color = Color.white;
			// The sun object is added only with the blue sky and only above medium quality; the
			// grey sky uses a nearer fog start, 3500 against 5000.
			if (GlobalInf.CurrentQuality > GlobalInf.AppQuality.MediumQuality)
			{
				tempobj = Instantiate(Resources.Load("obj/sun")) as GameObject;
			}
		}
		else
		{
			RenderSettings.skybox = sky2;
			RenderSettings.fogColor = new Color(0.4901961f, 0.5215687f, 0.5882353f);
			watermesh.sharedMaterial = water2;
			RenderSettings.fogStartDistance = 3500f;
			mainlight.color = new Color(0.7098039f, 0.7607843f, 0.8862745f);
		}
	}
}
