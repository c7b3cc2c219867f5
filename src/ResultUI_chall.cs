/*
 * Fills the result screen when a challenge ends. Each enable_ method reads its mode's outcome,
 * then show sets the shared labels and records stats and achievements. give then pays exp, money,
 * diamonds and maybe a piece, saving each at once. Rewards come from DataController's row for
 * GlobalInf.chanllenge_mode: survival picks by the last wave cleared, the other modes scale by a
 * ratio. The main button goes back to the menu scene with the challenge screen as its start.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Result screen of the four challenges: how it ended, the kills, and the rewards of the
/// challenge's table row (survival pays by the last wave cleared, free for all by the player's
/// rank), which are saved as they are shown. The object stays active so Awake can register it;
/// resultobj is the screen itself.
/// </summary>
public class ResultUI_chall : MonoBehaviour
{
	public static ResultUI_chall instance;

	public GameObject resultobj;
	public UILabel namelabel;
	public UILabel resultlabel;
	public UILabel infolabel;
	public UILabel explabel;
	public UILabel moneylabel;
	public UILabel diamondlabel;
	public GameObject pieceobj;
	public Piece_item pieceitem;
	public UIEventListener mainbtn;

	string[] challnames = new string[] { "Survival", "Team Death Match", "Defend The Base", "Free For All" };

	/// <summary>
	/// Only the first Awake registers; this object must be active at scene start for enable_ calls
	/// to find it.
	/// </summary>
	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	void Start()
	{
		mainbtn.onClick = OnClickmainBtn;
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	//生存: 按最后通过的一波给奖励
	public void enable_sur()
	{
		// curwave is the index of the last wave cleared, -1 when none was.
		SurData sd = DataController.instance.surdata[GlobalInf.chanllenge_mode];
		int wave = TasksController.instance.curwave;
		// Example: curwave 2 shows "Wave 3 cleared" and pays entry 2 of each reward list.
		show(TasksController.instance.CurTask.isSuccess, wave >= 0 ? "Wave " + (wave + 1) + " cleared" : "No wave cleared");
		// Achievement 11 gets the count of waves cleared, 0 when curwave is -1.
		GamePlayerprefs.instance.saveitemachi(11, wave + 1);
		if (wave >= 0)
		{
			give(sd.explist[wave], sd.moneylist[wave], sd.gemlist[wave], sd.piecelist[wave], sd.gailvlist[wave]);
		}
		else
		{
			give(sd.challdata.falseexp, sd.challdata.falsemoney, 0, -1, 0);
		}
	}

	//团队死斗: 两队的得分
	public void enable_tdm()
	{
		// The player's own plane kills count for the friendly team, the same sum TeamDeathmatch
		// uses to decide the win.
		int friscore = TeamDeathmatch.Getscore(FriendPool.instance.GetFightInfo()) + plane_smothfollow.instance.fightinfo.killnum_plane;
		int aiscore = TeamDeathmatch.Getscore(AIPool.instance.GetFightInfo());
		show(TasksController.instance.CurTask.isSuccess, "Score " + friscore + " : " + aiscore);
		give(DataController.instance.tdmdata[GlobalInf.chanllenge_mode].challdata, TasksController.instance.CurTask.isSuccess, 1f);
	}

	public void enable_dtb()
	{
		show(TasksController.instance.CurTask.isSuccess, "Time left " + MyMath.TimeSet(TasksController.instance.CurTask.TimeCal));
		give(DataController.instance.dtbdata[GlobalInf.chanllenge_mode].challdata, TasksController.instance.CurTask.isSuccess, 1f);
	}

	//混战: 名次越高奖励越多 (DataController.resultratio)
	public void enable_ffa()
	{
		List<planefightinfo> infolist = AIPool.instance.GetFightInfo();
		int rank = 0;
		for (int i = 0; i < infolist.Count; i++)
		{
			if (infolist[i].selfinfo.killnum_plane > plane_smothfollow.instance.fightinfo.killnum_plane)
			{
				rank++;
			}
		}
		show(TasksController.instance.CurTask.isSuccess, "Rank " + (rank + 1));
		// rank counts AI planes with strictly more plane kills than the player, so ties do not
		// lower the player. Ranks past 4 share entry 4. Example: two planes ahead gives rank 2,
		// "Rank 3" and resultratio[2].
		give(DataController.instance.ffadata[GlobalInf.chanllenge_mode].challdata, TasksController.instance.CurTask.isSuccess, DataController.instance.resultratio[rank < 4 ? rank : 4]);
	}

	void show(bool issuccess, string info)
	{
		FightInfo fi = plane_smothfollow.instance.fightinfo;
		NGUITools.SetActive(resultobj, true);
		// chanllengeid 6-9 maps to challnames 0-3.
		namelabel.text = challnames[GlobalInf.chanllengeid - 6];
		resultlabel.text = issuccess ? "Victory" : "Defeat";
		infolabel.text = info + "\nplanes " + fi.killnum_plane + "  ships " + fi.killnum_ship + "  buildings " + fi.killnum_build + "  died " + fi.diednum;
		MonoInstance<AudioController>.instance.play(issuccess ? AudioType.UI_gameover_suc : AudioType.UI_gameover_fail);
		GamePlayerprefs.instance.savefightinfo();
		GamePlayerprefs.instance.savedailytask(2, 1);
		GamePlayerprefs.instance.saveitemachi(16, 1);
		//团队死斗, 保卫基地, 混战的胜场: 成就 12, 13, 14
		if (issuccess && GlobalInf.chanllengeid != 6)
		{
			// Adding 5 maps challenges 7, 8 and 9 to achievements 12, 13 and 14; survival (6) is
			// left out by the test above.
			GamePlayerprefs.instance.saveitemachi(GlobalInf.chanllengeid + 5, 1);
		}
	}

	//赢了按表给经验, 金币, 钻石和碎片, 输了只给 falseexp, falsemoney
	void give(ChallengeData cd, bool issuccess, float ratio)
	{
		if (issuccess)
		{
			// Exp and money are truncated after scaling, and diamonds are paid only at a ratio of
			// 1 or more. Example: exp 125 at ratio 0.5 gives 62.
			give((int)(cd.exp * ratio), (int)(cd.money * ratio), ratio >= 1 ? cd.diamond : 0, cd.dropitem.dropid, cd.dropitem.gailv);
		}
		else
		{
			give(cd.falseexp, cd.falsemoney, 0, -1, 0);
		}
	}

	void give(int exp, int money, int diamond, int dropid, int gailv)
	{
		explabel.text = "" + exp;
		moneylabel.text = "" + money;
		diamondlabel.text = "" + diamond;
		GamePlayerprefs.instance.add_exp(exp);
		GamePlayerprefs.instance.add_money(money);
		GamePlayerprefs.instance.alldiamond += diamond;
		// Diamonds are written straight to the "diamond" key here, while exp and money go through
		// the GamePlayerprefs helpers.
		PlayerPrefs.SetInt("diamond", GamePlayerprefs.instance.alldiamond);
		// gailv 是百分比, 100 一定掉落
		if (dropid != -1 && Random.Range(1, 101) <= gailv)
		{
			GamePlayerprefs.instance.readpiece();
			PieceData pd = DataController.instance.Getpiece(dropid);
			pieceitem.enable(pd, 1);
			GamePlayerprefs.instance.addpiece(pd.id, 1);
			NGUITools.SetActive(pieceobj, true);
		}
		else
		{
			NGUITools.SetActive(pieceobj, false);
		}
	}

	public void OnClickmainBtn(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		MenuUIController.beginshow = BeginShow.challenge;
		// Time.timeScale is global and outlives a scene load, so it is set back to 1 before
		// leaving a paused or slowed battle.
		Time.timeScale = 1f;
		Application.LoadLevel(2);
		// Application.LoadLevel switches scene at the end of the frame, so this still runs. A
		// value of 1 makes MenuLoad.enable keep curprogress and tipsindex instead of restarting.
		MidLoading.loadlevel = 1;
	}
}
