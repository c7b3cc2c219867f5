/*
 * Drives one challenge card: it shows today's remaining tries and which modes are unlocked, and
 * starts a challenge from a mode button. challindex minus 6 picks this card's save slot, and
 * slot*3+mode picks a mode's hint flag. Starting a mode checks the unlock level first, then the
 * tries left, before saving the new count and handing the mode to GlobalInf for the next scene.
 */
using UnityEngine;
using System;

/// <summary>
/// One challenge card of the challenge screen: its info button, the three modes and the tries left
/// today.
/// </summary>
public class Challenge_item : MonoBehaviour
{
	public int challindex;				//挑战编号 6生存 7团队死斗 8保卫基地 9自由混战
	public int[] openlevel;				//每个模式需要通过的关卡
	public UIEventListener infobtn;
	public UIEventListener[] modebtns;		//三个模式
	public UISprite[] lockflags;
	public UISprite hintflag;
	public UILabel timeslabel;

	private int maxtimes = 3;			//每天挑战次数

	void Start()
	{
		infobtn.onClick = OnClickinfoBtn;
		for (int i = 0; i < modebtns.Length; i++)
		{
			modebtns[i].onClick = OnClickmodeBtn;
		}
	}

	/// <summary>
	/// Shows the card; true when it has a hint to show.
	/// </summary>
	public bool enable()
	{
		int challslot = challindex - 6;
		bool ishint = false;
		timeslabel.text = "Times: " + gettimes() + "/" + maxtimes;
		for (int i = 0; i < modebtns.Length; i++)
		{
			if (isopen(i))
			{
				lockflags[i].enabled = false;
				//新开启的模式提示一次
				if (MenuPlayerprefs.instance.challengehint[challslot * 3 + i] != 1)
				{
					ishint = true;
				}
			}
			else
			{
				lockflags[i].enabled = true;
			}
		}
		hintflag.enabled = ishint;
		return ishint;
	}

	public bool isopen(int mode)
	{
		// A mode is unlocked only when the current level is strictly past openlevel[mode].
		return MenuPlayerprefs.instance.curgamelevel > openlevel[mode];
	}

	//今天剩下的次数, 记录不是今天的就是满的
	public int gettimes()
	{
		DateSave_Challenge ds = MenuPlayerprefs.instance.DS_Challenge[challindex - 6];
		// Dates are compared as short date strings; a record from any other day means a full 3
		// tries.
		if (ds.challengetime != DateTime.Now.ToShortDateString())
		{
			return maxtimes;
		}
		return ds.challengenum;
	}

	public void OnClickinfoBtn(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		MenuUIController.instance.enable_challinfoui(challindex);
	}

	public void OnClickmodeBtn(GameObject btn)
	{
		for (int i = 0; i < modebtns.Length; i++)
		{
			if (modebtns[i].gameObject == btn)
			{
				startchallenge(i);
				break;
			}
		}
	}

	//开始挑战: 记下今天的次数, 清掉提示, 进入战斗
	public void startchallenge(int mode)
	{
		int challslot = challindex - 6;
		if (!isopen(mode))
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_pophit);
			MenuUIController.instance.enable_hitinfoui(hitinfoid.challengelevel);
		}
		else if (gettimes() <= 0)
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_pophit);
			MenuUIController.instance.enable_hitinfoui(hitinfoid.challengetimes);
		}
		else
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
			DateSave_Challenge ds;
			// Saves the tries left after this one with today's date, so the first play of a day
			// stores 2.
			ds.challengenum = gettimes() - 1;
			ds.challengetime = DateTime.Now.ToShortDateString();
			MenuPlayerprefs.instance.saveChallenge(challslot, ds);
			// Marks this mode's hint as seen, so enable stops flagging it.
			MenuPlayerprefs.instance.setchall_hint(challslot * 3 + mode);
			GlobalInf.gamemode = TASKMODE.chanllenge;
			GlobalInf.chanllengeid = challindex;
			GlobalInf.chanllenge_mode = mode;
			MenuUIController.instance.nextscene();
		}
	}
}
