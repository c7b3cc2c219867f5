/*
 * Opens and closes the battle scene's screens through gamebackctl states. Start wires the relive
 * and give-up buttons, sends the fail screen's main button to resultui_level's handler and opens
 * loading. GameLoad calls firstshow once its bar is full, which steps back to normal, sets up the
 * controls and starts the music and engine sound. Pausing sets Time.timeScale to 0 and pauses
 * sound; resume steps the state back and undoes both.
 */
using UnityEngine;

/// <summary>
/// Switchboard for the battle scene's screens, the twin of MenuUIController. Each enable_ records
/// the screen with gamebackctl, each disable_ steps back.
/// </summary>
public class GameUIController : MonoBehaviour
{
	public static GameUIController instance;

	public GameLoad gameload;
	public PauseUI_level pauseui_level;
	public PauseUITDM pauseui_tdm;
	public optionUI optionui;
	public InterfaceUI interui;
	public ShowPieceUI showpieceui;
	public ResultUI_level_win resultui_level;
	public ShowRankUI showrankui;

	//复活界面
	public GameObject reliveobj;
	public UIEventListener relivebtn;
	public UIEventListener giveupbtn;

	//失败界面
	public GameObject failobj;
	public UIEventListener failmainbtn;

	void Awake()
	{
		// The first instance wins, and OnDestroy clears the reference only when it is this one.
		if (instance == null)
		{
			instance = this;
		}
	}

	void Start()
	{
		relivebtn.onClick = OnClickreliveBtn;
		giveupbtn.onClick = OnClickgiveupBtn;
		failmainbtn.onClick = resultui_level.OnClickmainBtn;
		enable_loading();
	}

	//开启loading界面
	public void enable_loading()
	{
		gameload.enable();
		gamebackctl.instance.ChangeGameUIstate(GameUIState.loading);
	}

	//载入完成, 战斗开始
	public void firstshow()
	{
		gamebackctl.instance.BackGameUIstate();
		UIController.instance.setcontrollUI();
		MonoInstance<AudioController>.instance.play(AudioType.Game_BG);
		MonoInstance<AudioController>.instance.play(AudioType.Engine);
	}

	//暂停, 团队死斗显示战绩
	public void enable_pauseui()
	{
		// Pausing works only from the normal state and before the game is over. Challenge 7, team
		// deathmatch per GlobalInf, gets the TDM pause screen.
		if (gamebackctl.instance.curstate != GameUIState.normal || GlobalInf.gameover)
		{
			return;
		}
		Time.timeScale = 0;
		MonoInstance<AudioController>.instance.pauseSounds();
		Platform.ShowFeatureView();
		if (GlobalInf.gamemode == TASKMODE.chanllenge && GlobalInf.chanllengeid == 7)
		{
			pauseui_tdm.enable();
			gamebackctl.instance.ChangeGameUIstate(GameUIState.pausetdm);
		}
		else
		{
			pauseui_level.enable();
			gamebackctl.instance.ChangeGameUIstate(GameUIState.pauseui);
		}
	}

	public void disable_pauseui_level()
	{
		pauseui_level.disable();
		resume();
	}

	public void disable_pause_tdm()
	{
		pauseui_tdm.disable();
		resume();
	}

	void resume()
	{
		gamebackctl.instance.BackGameUIstate();
		Platform.HideFeatureView();
		Time.timeScale = 1;
		MonoInstance<AudioController>.instance.resumeSounds();
	}

	//设置, 从暂停界面打开, 关闭后回到暂停界面
	public void enable_optionui()
	{
		optionui.enable();
		gamebackctl.instance.ChangeGameUIstate(GameUIState.optionui);
	}

	public void disable_optionui()
	{
		optionui.disable();
		// The state is not stepped back here. The screen to reopen is the TDM pause screen when
		// the current state is pausetdm, and the level pause screen otherwise.
		if (gamebackctl.instance.curstate == GameUIState.pausetdm)
		{
			pauseui_tdm.enable();
		}
		else
		{
			pauseui_level.enable();
		}
	}

	//帮助
	public void enable_inter()
	{
		interui.enable();
		gamebackctl.instance.ChangeGameUIstate(GameUIState.interui);
	}

	public void enable_pieceui(PieceData pd)
	{
		showpieceui.enable(pd);
		gamebackctl.instance.ChangeGameUIstate(GameUIState.pieceui);
	}

	//关卡模式死亡后复活
	public void enable_reliveui()
	{
		NGUITools.SetActive(reliveobj, true);
		gamebackctl.instance.ChangeGameUIstate(GameUIState.reliveui);
	}

	public void disable_reliveui()
	{
		NGUITools.SetActive(reliveobj, false);
		gamebackctl.instance.BackGameUIstate();
	}

	//看视频复活
	public void OnClickreliveBtn(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		// The first callback closes the relive screen and puts the player back with Reset_posrot.
		// The second only resumes sound and leaves the relive screen open.
		ADManager.Instance.ShowVideo(21, delegate()
			{
				MonoInstance<AudioController>.instance.resumeSounds();
				disable_reliveui();
				plane_smothfollow.instance.Reset_posrot();
			}, delegate()
			{
				MonoInstance<AudioController>.instance.resumeSounds();
			});
	}

	//放弃, 关卡失败
	public void OnClickgiveupBtn(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		disable_reliveui();
		// The relive screen is closed and its state stepped back before TasksController ends the
		// level.
		TasksController.instance.gameover_relive();
	}

	public void enable_resultui_level(bool issuccess)
	{
		if (issuccess)
		{
			resultui_level.enable();
		}
		else
		{
			// A failure shows only failobj and plays the fail sound; both outcomes record the
			// resultui state.
			NGUITools.SetActive(failobj, true);
			MonoInstance<AudioController>.instance.play(AudioType.UI_gameover_fail);
		}
		gamebackctl.instance.ChangeGameUIstate(GameUIState.resultui);
	}

	public void enable_result_sur()
	{
		ResultUI_chall.instance.enable_sur();
		gamebackctl.instance.ChangeGameUIstate(GameUIState.resultui);
	}

	public void enable_result_tdm()
	{
		ResultUI_chall.instance.enable_tdm();
		gamebackctl.instance.ChangeGameUIstate(GameUIState.resultui);
	}

	public void enable_result_dtb()
	{
		ResultUI_chall.instance.enable_dtb();
		gamebackctl.instance.ChangeGameUIstate(GameUIState.resultui);
	}

	public void enable_result_ffa()
	{
		ResultUI_chall.instance.enable_ffa();
		gamebackctl.instance.ChangeGameUIstate(GameUIState.resultui);
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}
}
