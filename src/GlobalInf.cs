using UnityEngine;

/// <summary>
/// 全局信息: settings and the state handed from the menu to the battle scene.
/// </summary>
public static class GlobalInf
{
	/// <summary>
	/// Graphics tier. The scripts compare it by order; MediumQuality is the 100 line.
	/// </summary>
	public enum AppQuality
	{
		VeryLowQuality = 0,
		LowQuality = 50,
		MidLowQuality = 75,
		MediumQuality = 100,
		HighQuality = 150,
		UltraQuality = 200
	}

	//游戏模式
	public static TASKMODE gamemode = TASKMODE.level;
	public static int CurrentLevel = 0;
	//挑战: id 6 survival, 7 team deathmatch, 8 defend the base, 9 free for all; mode 0-2
	public static int chanllengeid = 6;
	public static int chanllenge_mode = 0;

	public static PlayerAtt CurPlayerAtt = new PlayerAtt();

	//设置
	public static AppQuality CurrentQuality = AppQuality.HighQuality;
	public static int graphicMemory = 256;
	public static PLANECTRLTYPE PlaneCtrlType = PLANECTRLTYPE.BUTTON;
	public static bool isinverty = false;
	public static bool ismusic = true;
	public static bool issfx = true;

	//战场
	public static Vector3 centerpoint = Vector3.zero;
	public static float flyrange = 5000f;		//玩家离中心的最远距离
	public static float flyrange_AI = 4000f;	//AI每个轴离中心的最远距离
	public static bool gameover = false;
	public static bool gamefirst = false;		//新手引导关
	public static bool isInternalInjury = false;	//友军伤害
	public static bool loading_over = false;
	public static bool ishavespeedsmoke = true;

	public static bool menuuifirst = false;	//菜单引导中

	//屏幕适配
	public static float ratioReltoUI = 1f;
	public static float screenRatioWidth = 800f;

	public static string[] tips = new string[]
	{
		"Upgrade your weapons in the garage to hit harder.",
		"Missiles lock on to the target in your sight.",
		"Drop a lure when a missile is chasing you.",
		"Slow down to turn tighter.",
		"Stay inside the battle area or you will be turned back.",
		"Open boxes to collect pieces of new fighters."
	};

	public static string[] ai_names = new string[]
	{
		"Viper", "Cobra", "Raven", "Jackal", "Hornet",
		"Scorpion", "Wolf", "Shadow", "Talon", "Reaper"
	};

	public static string[] fri_names = new string[]
	{
		"Eagle", "Falcon", "Hawk", "Phoenix", "Lancer",
		"Maverick", "Comet", "Sabre", "Arrow", "Thunder"
	};

	/// <summary>
	/// Called when the menu scene starts.
	/// </summary>
	public static void SetBegin()
	{
		//读取设置, 1开 0关
		ismusic = PlayerPrefs.GetInt("ismusic", 1) == 1;
		issfx = PlayerPrefs.GetInt("issfx", 1) == 1;
		isinverty = PlayerPrefs.GetInt("isinverty", 0) == 1;
		PlaneCtrlType = (PLANECTRLTYPE)PlayerPrefs.GetInt("controltype", 0);
	}
}
