using UnityEngine;

/// <summary>
/// Saves of the battle scene. It is MenuPlayerprefs with the battle's own saves added, so the
/// shared reads and saves (GetExp, readpiece, addpiece, readachievement, readdailytask,
/// set_popsaleflag) are the menu's. MenuPlayerprefs.Awake sets the shared instance.
/// </summary>
public class GamePlayerprefs : MenuPlayerprefs
{
	public static new GamePlayerprefs instance
	{
		get { return MenuPlayerprefs.instance as GamePlayerprefs; }
	}

	public int showrate;	//0: the rate prompt has not been shown

	//成就和每日任务的编号 (AchievementUI, DailyUI)
	const int achi_plane = 0;		//击落飞机
	const int achi_build = 1;		//摧毁建筑
	const int achi_ship = 5;		//击沉军舰
	const int achi_land = 6;		//降落
	const int achi_level = 7;		//通关
	const int achi_threestar = 8;	//三星关卡
	const int day_plane = 5;		//每日击落飞机

	void Start()
	{
		readBaseData();
		showrate = PlayerPrefs.GetInt("showrate");
	}

	//某个经验值对应的军衔
	public expdata GetExp(int exp)
	{
		int saveexp = allexp;
		allexp = exp;
		expdata ex = GetExp();
		allexp = saveexp;
		return ex;
	}

	public void add_exp(int num)
	{
		allexp += num;
		PlayerPrefs.SetInt("exp", allexp);
	}

	// AddMoney would refresh the menu's top bar, which the battle does not have.
	public void add_money(int num)
	{
		allmoney += num;
		PlayerPrefs.SetInt("coin", allmoney);
	}

	/// <summary>
	/// Keeps the best star count of the level, both in "levelstar" and in its digit of the big
	/// level's packed value, and opens the next level.
	/// </summary>
	public void save_level_info(bool[] stars)
	{
		int lv = GlobalInf.CurrentLevel;
		int starnum = 0;
		for (int i = 0; i < stars.Length; i++)
		{
			if (stars[i])
			{
				starnum++;
			}
		}
		readachievement();
		levelstar[lv] = PlayerPrefs.GetInt("levelstar" + lv);
		biglevelinfo[lv / 6] = PlayerPrefs.GetInt("biglevel" + lv / 6);
		if (starnum > levelstar[lv])
		{
			if (levelstar[lv] == 0)
			{
				saveitemachi(achi_level, 1);
			}
			if (starnum == 3)
			{
				saveitemachi(achi_threestar, 1);
			}
			int digit = 1;
			for (int i = 0; i < lv % 6; i++)
			{
				digit *= 10;
			}
			setlevel(lv / 6, biglevelinfo[lv / 6] + (starnum - levelstar[lv]) * digit);
			levelstar[lv] = starnum;
			PlayerPrefs.SetInt("levelstar" + lv, starnum);
		}
		curgamelevel = PlayerPrefs.GetInt("curlevel");
		if (lv + 1 < levelstar.Length)
		{
			if (curgamelevel <= lv)
			{
				curgamelevel = lv + 1;
				PlayerPrefs.SetInt("curlevel", curgamelevel);
			}
			nextlevel = lv + 1;
			PlayerPrefs.SetInt("nextlevel", nextlevel);
		}
	}

	//每日任务
	public void savedailytask(int index, int num)
	{
		readdailytask();
		adddailytask(index, num);
	}

	//战绩计入成就和每日任务
	public void savefightinfo()
	{
		readachievement();
		readdailytask();
		FightInfo info = plane_smothfollow.instance.fightinfo;
		saveitemachi(achi_plane, info.killnum_plane);
		saveitemachi(achi_ship, info.killnum_ship);
		saveitemachi(achi_build, info.killnum_build);
		adddailytask(day_plane, info.killnum_plane);
	}

	//降落成就
	public void saveLandachi()
	{
		readachievement();
		saveitemachi(achi_land, 1);
	}

	public void setrate()
	{
		showrate = 1;
		PlayerPrefs.SetInt("showrate", 1);
	}
}
