/*
 * Keeps the current battle UI state and a stack of earlier ones, and turns the Escape key into a
 * back action for the state on top. Screens push their state with ChangeGameUIstate and pop it
 * with BackGameUIstate. BackFun itself only calls the matching screen's close or pause method.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Tracks the screen on top of the battle scene, the twin of MenuBackController.
/// </summary>
public class gamebackctl : MonoBehaviour
{
	public static gamebackctl instance;
	public GameUIState curstate;
	public List<GameUIState> prestate;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			BackFun();
		}
	}

	//返回键
	public void BackFun()
	{
		switch (curstate)
		{
			// 载入,复活和结算时不响应
			case GameUIState.normal:
				GameUIController.instance.enable_pauseui();
				break;
			case GameUIState.pauseui:
				GameUIController.instance.disable_pauseui_level();
				break;
			case GameUIState.pausetdm:
				GameUIController.instance.disable_pause_tdm();
				break;
			case GameUIState.optionui:
				GameUIController.instance.disable_optionui();
				break;
			case GameUIState.interui:
				GameUIController.instance.interui.disable();
				break;
			case GameUIState.pieceui:
				GameUIController.instance.showpieceui.OnClickcloseBtn(null);
				break;
			case GameUIState.rate:
				GameUIController.instance.resultui_level.dis_rate();
				break;
			case GameUIState.rankui:
				GameUIController.instance.showrankui.OnClickcloseBtn(null);
				break;
		}
	}

	public void ChangeGameUIstate(GameUIState newstate)
	{
		// Asking for the state already current pushes nothing, so the stack does not grow with
		// repeated calls.
		if (curstate != newstate)
		{
			prestate.Add(curstate);
			curstate = newstate;
		}
	}

	public void BackGameUIstate()
	{
		// Popping an empty stack leaves curstate as it is.
		if (prestate.Count > 0)
		{
			curstate = prestate[prestate.Count - 1];
			prestate.RemoveAt(prestate.Count - 1);
		}
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}
}
