/*
 * Owns the battle HUD. Other game code calls its methods each frame with screen positions, and it
 * places, shows or hides markers, arrows and bars. Button handlers write input flags into
 * plane_smothfollow and PlaneMoveController. Weapon buttons check weaponUIcon's ammo before
 * setting a fire flag. All marker positions go through uipos, and off-screen arrows turn toward
 * their target from the screen centre.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 战斗HUD: aim marks, unit marks, HP bars, hints, speed, ammo and the control buttons.
/// Screen points (pixels, origin lower left) become positions under the markers' parent by
/// dividing by GlobalInf.ratioReltoUI, as Joystick does with touches.
/// </summary>
public class UIController : MonoBehaviour
{
	/// <summary>
	/// Only the first Awake sets it; OnDestroy clears it only if it is still this object.
	/// </summary>
	public static UIController instance;

	public UIweaponCDcon weaponUIcon;
	public UIshake shakeui;
	/// <summary>
	/// Counts bullet holes shown; change_playerHP adds none once it reaches holes.Count.
	/// </summary>
	public int holesnum;
	/// <summary>
	/// GuideTask reads these two flags to skip the missile steps on planes without those launchers.
	/// </summary>
	public bool ishavesingle;
	public bool ishavemultiple;

	//操控按钮
	public GameObject stickobj;			//摇杆, 重力操控时隐藏
	public UIEventListener accbtn;
	public UIEventListener decbtn;
	public UIEventListener gunbtn;
	public UIEventListener missilebtn;	//多联装导弹
	public UIEventListener singlebtn;	//追踪导弹
	public UIEventListener youdaodanbtn;
	public UIEventListener pausebtn;

	//玩家
	public GameObject playeraim;
	public GameObject aimwarning;		//被导弹锁定
	public UISprite playerhp;
	public UILabel speedlabel;
	public UILabel heightlabel;
	public List<UIhole> holes;

	//敌人
	public GameObject aiaim;
	public List<UISprite> missileframes;
	public List<UISprite> aiframes;
	public List<UISprite> aidirs;
	public List<UILabel> ainames;
	public List<UISprite> aihps;

	//友军
	public List<UISprite> fridirs;
	public List<UILabel> frinames;
	public List<UISprite> frihps;

	//目标点
	public UISprite desflag;
	public UISprite desdir;

	//提示
	public GameObject hitinfoobj;
	public UILabel hitinfolabel;
	public UILabel hitinfodownlabel;
	public UILabel timelabel;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	void Start()
	{
		accbtn.onPress = OnPressaccBtn;
		decbtn.onPress = OnPressdecBtn;
		gunbtn.onPress = OnPressgunBtn;
		missilebtn.onPress = OnPressmissileBtn;
		singlebtn.onPress = OnPresssingleBtn;
		youdaodanbtn.onClick = OnClickyoudaodanBtn;
		pausebtn.onClick = OnClickpauseBtn;
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	//按钮: 油门和刹车也要告诉飞行控制
	public void OnPressaccBtn(GameObject btn, bool ispress)
	{
		// plane_smothfollow and PlaneMoveController both get the same pressed state, so neither is
		// left accelerating after release.
		plane_smothfollow.instance.accflag = ispress;
		PlaneMoveController.instance.accflagstate = ispress;
	}

	public void OnPressdecBtn(GameObject btn, bool ispress)
	{
		plane_smothfollow.instance.decflag = ispress;
		PlaneMoveController.instance.decflagstate = ispress;
	}

	// 没有弹药时不开火, 打光时UIweaponCDcon会清掉标志
	public void OnPressgunBtn(GameObject btn, bool ispress)
	{
		// Release always clears the flag; a press with cur_gun at 0 leaves it false, so an empty
		// gun never fires.
		plane_smothfollow.instance.machinegunFlag = ispress && weaponUIcon.cur_gun > 0;
	}

	public void OnPressmissileBtn(GameObject btn, bool ispress)
	{
		plane_smothfollow.instance.guidedmissileFlag = ispress && weaponUIcon.cur_missile > 0;
	}

	public void OnPresssingleBtn(GameObject btn, bool ispress)
	{
		plane_smothfollow.instance.singlemissileFlag = ispress && weaponUIcon.cur_singlemissile > 0;
	}

	public void OnClickyoudaodanBtn(GameObject btn)
	{
		// The lure fires once per click and only while at least one is left.
		if (weaponUIcon.cur_youdaodan > 0)
		{
			plane_smothfollow.instance.youdaodanfire();
		}
	}

	public void OnClickpauseBtn(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		GameUIController.instance.enable_pauseui();
	}

	//操控界面
	public void setcontrollUI()
	{
		// The stick is shown only in BUTTON mode; tilt control hides it.
		NGUITools.SetActive(stickobj, GlobalInf.PlaneCtrlType == PLANECTRLTYPE.BUTTON);
	}

	Vector3 uipos(Vector3 screenpos)
	{
		// Example: with ratioReltoUI 2, screen point (800, 400) becomes (400, 200); z is set to 0
		// so markers stay flat on the UI.
		return new Vector3(screenpos.x / GlobalInf.ratioReltoUI, screenpos.y / GlobalInf.ratioReltoUI, 0);
	}

	//标记放到屏幕位置
	void showmark(Component mark, Vector3 pos, bool isshow)
	{
		if (isshow)
		{
			// A hidden mark is not moved, so it reappears at its old spot until the next shown
			// call.
			mark.transform.localPosition = uipos(pos);
		}
		NGUITools.SetActive(mark.gameObject, isshow);
	}

	//屏幕边上的箭头, 指向屏幕外的目标
	void showdir(Component mark, Vector3 pos, bool isshow, float scale)
	{
		if (isshow)
		{
			// The direction runs from the screen centre to the target. Example: on 1280x720, a
			// target at (0, 0) gives (-640, -360).
			Vector3 dir = new Vector3(pos.x - Screen.width / 2f, pos.y - Screen.height / 2f, 0);
			float angle = Vector3.Angle(Vector3.right, dir);
			mark.transform.localScale = new Vector3(scale, scale, 1);
			// Vector3.Angle returns 0-180 without a sign, so the sign comes from dir.y. Example:
			// dir (-1, -1) gives 135, which becomes -135 and points down-left.
			mark.transform.localEulerAngles = new Vector3(0, 0, dir.y < 0 ? -angle : angle);
		}
		showmark(mark, pos, isshow);
	}

	//玩家
	public void SetPlayerAim(Vector3 pos, bool isshow)
	{
		showmark(playeraim.transform, pos, isshow);
	}

	public void appearPlayeraim()
	{
		NGUITools.SetActive(playeraim, true);
	}

	public void disPlayeraim()
	{
		NGUITools.SetActive(playeraim, false);
	}

	public void planeisaim(bool isaim)
	{
		NGUITools.SetActive(aimwarning, isaim);
	}

	// 子弹打出弹孔, 导弹让界面震动
	public void change_playerHP(int curhp, int maxhp, bool isbullet)
	{
		// The cast avoids integer division: 30 of 120 gives 0.25 instead of 0.
		playerhp.fillAmount = (float)curhp / maxhp;
		// At full HP only the bar changes, with no shake or hole.
		if (curhp < maxhp)
		{
			if (!isbullet)
			{
				shakeui.showshake();
			}
			else if (holesnum < holes.Count)
			{
				// The first hole not yet shown is used; holesnum checked above stops the search
				// once all are shown.
				for (int i = 0; i < holes.Count; i++)
				{
					if (!holes[i].isshow)
					{
						holes[i].showhole();
						holesnum++;
						break;
					}
				}
			}
		}
	}

	public void showbulletnum(int type)
	{
		weaponUIcon.showweaponnum(type, -1);
	}

	public void showspeedandheight(int speed, int height)
	{
		speedlabel.text = "" + speed;
		heightlabel.text = "" + height;
	}

	//敌人
	public void setAIaim(Vector3 pos, bool isshow, AI_TYPE type)
	{
		showmark(aiaim.transform, pos, isshow);
	}

	public void missileframe_yellow(Vector3 pos, int index, bool isshow)
	{
		showmark(missileframes[index], pos, isshow);
	}

	public void ai_frameshow(Vector3 pos, int index, bool isshow, AI_TYPE type)
	{
		showmark(aiframes[index], pos, isshow);
	}

	public void ai_dirshow(Vector3 pos, int index, bool isshow, float scale, AI_TYPE type)
	{
		showdir(aidirs[index], pos, isshow, scale);
	}

	public void ai_nameshow(Vector3 pos, int index, bool isshow)
	{
		// The same index picks the label and the name in GlobalInf.ai_names.
		ainames[index].text = GlobalInf.ai_names[index];
		showmark(ainames[index], pos, isshow);
	}

	public void ai_showHP(Vector3 pos, int index, bool isshow)
	{
		showmark(aihps[index], pos, isshow);
	}

	public void changeHP(int index, int curhp, int maxhp)
	{
		// Same cast as the player bar; index selects which enemy's bar.
		aihps[index].fillAmount = (float)curhp / maxhp;
	}

	//友军
	public void fri_dirshow(Vector3 pos, int index, bool isshow, float scale, AI_TYPE type)
	{
		showdir(fridirs[index], pos, isshow, scale);
	}

	public void fri_nameshow(Vector3 pos, int index, bool isshow)
	{
		frinames[index].text = GlobalInf.fri_names[index];
		showmark(frinames[index], pos, isshow);
	}

	public void fri_showHP(Vector3 pos, int index, bool isshow)
	{
		showmark(frihps[index], pos, isshow);
	}

	public void fri_changeHP(int index, int curhp, int maxhp)
	{
		frihps[index].fillAmount = (float)curhp / maxhp;
	}

	//目标点
	public void Des_dirshow(Vector3 pos, bool isshow, float scale)
	{
		showdir(desdir, pos, isshow, scale);
	}

	public void Des_flagshow(Vector3 pos, bool isshow, float scale)
	{
		if (isshow)
		{
			// Scale is applied only when shown, like the arrows in showdir.
			desflag.transform.localScale = new Vector3(scale, scale, 1);
		}
		showmark(desflag, pos, isshow);
	}

	//提示
	public void show_hitinfo(string info)
	{
		hitinfolabel.text = info;
	}

	public void show_hitinfo_down(string info)
	{
		hitinfodownlabel.text = info;
	}

	public void hitinfo_appear()
	{
		NGUITools.SetActive(hitinfoobj, true);
	}

	public void hitinfo_disappear()
	{
		NGUITools.SetActive(hitinfoobj, false);
	}

	public void show_time(float time)
	{
		// MyMath.TimeSet formats the seconds that TeamDeathmatch and other tasks pass in each
		// frame.
		timelabel.text = MyMath.TimeSet(time);
	}
}
