using UnityEngine;

/// <summary>
/// 战斗HUD: aim marks, unit marks, HP bars, hints, speed, ammo and the control buttons.
/// </summary>
public class UIController : MonoBehaviour
{
	public static UIController instance;

	public UIweaponCDcon weaponUIcon;
	public UIshake shakeui;
	public int holesnum;
	public bool ishavesingle;
	public bool ishavemultiple;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	//操控界面
	public void setcontrollUI()
	{
	}

	//玩家
	public void SetPlayerAim(Vector3 pos, bool isshow)
	{
	}

	public void appearPlayeraim()
	{
	}

	public void disPlayeraim()
	{
	}

	public void planeisaim(bool isaim)
	{
	}

	public void change_playerHP(int curhp, int maxhp, bool isbullet)
	{
	}

	public void showbulletnum(int type)
	{
	}

	public void showspeedandheight(int speed, int height)
	{
	}

	//敌人
	public void setAIaim(Vector3 pos, bool isshow, AI_TYPE type)
	{
	}

	public void missileframe_yellow(Vector3 pos, int index, bool isshow)
	{
	}

	public void ai_frameshow(Vector3 pos, int index, bool isshow, AI_TYPE type)
	{
	}

	public void ai_dirshow(Vector3 pos, int index, bool isshow, float scale, AI_TYPE type)
	{
	}

	public void ai_nameshow(Vector3 pos, int index, bool isshow)
	{
	}

	public void ai_showHP(Vector3 pos, int index, bool isshow)
	{
	}

	public void changeHP(int index, int curhp, int maxhp)
	{
	}

	//友军
	public void fri_dirshow(Vector3 pos, int index, bool isshow, float scale, AI_TYPE type)
	{
	}

	public void fri_nameshow(Vector3 pos, int index, bool isshow)
	{
	}

	public void fri_showHP(Vector3 pos, int index, bool isshow)
	{
	}

	public void fri_changeHP(int index, int curhp, int maxhp)
	{
	}

	//目标点
	public void Des_dirshow(Vector3 pos, bool isshow, float scale)
	{
	}

	public void Des_flagshow(Vector3 pos, bool isshow, float scale)
	{
	}

	//提示
	public void show_hitinfo(string info)
	{
	}

	public void show_hitinfo_down(string info)
	{
	}

	public void hitinfo_appear()
	{
	}

	public void hitinfo_disappear()
	{
	}

	public void show_time(float time)
	{
	}
}
