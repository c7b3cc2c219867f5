/*
 * Runs the victory result screen for a level. enable() shows it, starts the star coroutine and
 * fills the screen from TasksController data, then saves the stars, experience, gold and random
 * piece drops to GamePlayerprefs. Update animates the rank bar from the old experience total to
 * the new one through expshow, and expshow asks showrankeui to open the rank popup once if the
 * total passes into a higher rank. After the stars, ShowStar either opens the rating popup or
 * makes Platform's feature-view calls. Start randomly picks between a x2 video offer and a x5
 * video offer, and its reward callback adds gold on top of what levelinfoshow already granted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResultUI_level_win : MonoBehaviour {
	private GameObject resultobj;

	public UIEventListener mainbtn;

	public UIEventListener nextbtn;

	public UILabel timelabel;

	public UILabel[] taskstarlabel;

	public UISprite[] starflag;

	public UISprite[] upstarflag;

	public UILabel explabel;

	public UILabel moneylabel;

	public Transform[] fixobj;

	public GameObject[] getobj;

	public Piece_item[] getpiece;

	private GameLevel curgamelevel_info;

	/// <summary>
	/// One flag per star slot still waiting to light. levelinfoshow sets the flags for the first
	/// starnum slots, and ShowStar or starstep clears each one as its slot lights, so no slot
	/// lights or plays its sound twice.
	/// </summary>
	private bool[] starshowflag = new bool[3];

	public UISlider expslider;

	public UISprite currankflag;

	public UISprite nextrankflag;

	public UILabel exp_label;

	/// <summary>
	/// State for the experience bar animation: while exprunflag is set, curexp climbs from the
	/// saved total toward endexp at rateexp per second.
	/// </summary>
	private float curexp;

	private float rateexp;

	private int endexp;

	private bool exprunflag;

	public UIWidget ratewi;

	public Animation scaleanima;

	public UIEventListener rateyesbtn;

	public UIEventListener rateclosebtn;

	public UIWidget colliderwi;

	/// <summary>
	/// State for showrankeui: temp_first marks that firstlevel holds the starting rank, and
	/// poprankui marks that the popup has already opened.
	/// </summary>
	private bool poprankui;

	private int firstlevel;

	private bool temp_first;

	private bool isshowrate;

	public UIEventListener doubleVideoBtn;

	public UISprite watchVideoSprite;

	public GameObject fiveRewardObj;

	public UIEventListener fiveRewardBtn;

	public UIEventListener closeFiveRewardBtn;

	public UILabel x2orx5_label;

    /// <summary>
    /// Chooses the x5 offer, a popup shown after one second, instead of the x2 button; Start
    /// rerolls it.
    /// </summary>
    private bool isFiveReward = true;

	private void Start()
	{
		mainbtn.onClick = OnClickmainBtn;
		nextbtn.onClick = OnClicknextBtn;
		rateyesbtn.onClick = OnClickrateyesBtn;
		rateclosebtn.onClick = OnClickratecloseBtn;
		doubleVideoBtn.onClick = OnClickWatchVideoBtn;

		fiveRewardBtn.onClick = OnClickWatchVideoBtn;
		closeFiveRewardBtn.onClick = OnClickCloseFiveReward;

        // Range(0, 100) with ints yields 0 to 99, so 30 of the 100 values pick the x5 offer, a 30%
        // chance.
        if (UnityEngine.Random.Range (0, 100) < 30)
		{
			isFiveReward = true;
		}
		else
		{
			isFiveReward = false;
		}

		// The multiplier label stays hidden until a video reward is granted.
		NGUITools.SetActive(x2orx5_label.gameObject, false);

		// With a video ready, the x5 offer replaces the x2 button; otherwise the x2 button is
		// shown dimmed to 0.4 grey with its collider off, so it cannot be pressed.
		if (Platform.IsUnityAdsReady())
		{
			if (isFiveReward)
			{
				StartCoroutine(IPopUpFiveReward());
				NGUITools.SetActive(watchVideoSprite.gameObject, false);
			}
			else
			{
				NGUITools.SetActive(watchVideoSprite.gameObject, true);
				watchVideoSprite.color = new Color(1, 1, 1, 1);
				watchVideoSprite.collider.enabled = true;
			}
		}
		else
		{
			if (!isFiveReward)
			{
				NGUITools.SetActive(watchVideoSprite.gameObject, true);
				watchVideoSprite.color = new Color(0.4f, 0.4f, 0.4f, 1);
				watchVideoSprite.collider.enabled = false;
			}
		}
	}

	private IEnumerator IPopUpFiveReward()
	{
		yield return new WaitForSeconds(1f);
		NGUITools.SetActive(fiveRewardObj, true);
	}

	private void Update()
	{
		if (exprunflag)
		{
			if (curexp < endexp)
			{
				// For example, success_exp 100 gives rateexp 50, so the bar fills in about two
				// seconds whatever the reward size; an overshoot past endexp is clamped on the
				// next frame and the animation stops.
				curexp += Time.deltaTime * rateexp;
			}
			else
			{
				curexp = endexp;
				exprunflag = false;
			}
			expshow((int)curexp);
		}
	}

	/// <summary>
	/// Lights one star at once if it is still pending, without the sound that ShowStar plays; step
	/// must be 0 to 2.
	/// </summary>
	public void starstep(int step)
	{
		if (starshowflag[step])
		{
			starshowflag[step] = false;
			upstarflag[step].enabled = true;
		}
	}

	private IEnumerator ShowStar()
	{
		int j = 0;
		// Waits 0.3 seconds before each of the three slots and lights only the ones levelinfoshow
		// marked. The first yield comes before any flag is read, so enable can start this
		// coroutine before init_ui_info fills the flags.
		while (j < 3)
		{
			float starwait = 0f;
			while (starwait < 0.3f)
			{
				yield return 0;
				starwait += Time.deltaTime;
			}
			if (starshowflag[j])
			{
				starshowflag[j] = false;
				upstarflag[j].enabled = true;
				MonoInstance<AudioController>.instance.play(AudioType.UI_star, 0f);
			}
			j++;
		}
		float endwait = 0f;
		while (endwait < 0.3f)
		{
			yield return 0;
			endwait += Time.deltaTime;
		}
		// After a further 0.3 seconds, colliderwi (raised in enable) is hidden again. The rating
		// popup then shows while the showrate preference is 0; otherwise the Platform feature-view
		// and small full-screen calls run.
		colliderwi.alpha = 0f;
		if (GamePlayerprefs.instance.showrate == 0)
		{
			showrate();
			gamebackctl.instance.ChangeGameUIstate(GameUIState.rate);
			GamePlayerprefs.instance.setrate();
		}
		else
		{
			Platform.ShowFeatureView();
			Platform.ShowFullScreenSmall();
		}
	}
    
	public void enable()
	{
		if (resultobj == null)
		{
			resultobj = gameObject;
		}
		NGUITools.SetActive(resultobj, true);
		StartCoroutine("ShowStar");
		init_ui_info();
        MonoInstance<AudioController>.instance.play(AudioType.UI_gameover_suc, 0f);
		colliderwi.alpha = 1f;
	}

	public void init_ui_info()
	{
		levelinfoshow();
		saveAchi();
	}
    
	public void saveAchi()
	{
		GamePlayerprefs.instance.readachievement();
		GamePlayerprefs.instance.readdailytask();
		GamePlayerprefs.instance.savefightinfo();
		GamePlayerprefs.instance.savedailytask(1, 1);
	}

	public void levelinfoshow()
	{
		// On the first game every star is forced on, and a time over 300 seconds is shown as 280.
		bool[] stars = TasksController.instance.check_star();
		if (GlobalInf.gamefirst)
		{
			for (int j = 0; j < stars.Length; j++)
			{
				stars[j] = true;
			}
			if (TasksController.instance.alltime > 300f)
			{
				timelabel.text = MyMath.TimeSet(280f);
			}
			else
			{
				timelabel.text = MyMath.TimeSet(TasksController.instance.alltime);
			}
			GamePlayerprefs.instance.set_popsaleflag();
		}
		else
		{
			timelabel.text = MyMath.TimeSet(TasksController.instance.alltime);
		}
		// Stars are counted and the animated slots are filled left to right. For example, stars
		// {false, true, true} give starnum 2 and flags {true, true, false}, while starflag below
		// still marks each task by its own result.
		int starnum = 0;
		for (int i = 0; i < 3; i++)
		{
			if (stars[i])
			{
				starnum++;
			}
		}
		for (int k = 0; k < 3; k++)
		{
			if (k < starnum)
			{
				starshowflag[k] = true;
			}
			else
			{
				starshowflag[k] = false;
			}
		}
		for (int l = 0; l < 3; l++)
		{
			LevelStar levelStar = TasksController.instance.StarList[l];
			taskstarlabel[l].text = l + 1 + ". ";
			// Task text by type: 2 shows sontype as a percentage; 3 and 4 pick the target by
			// sontype 0 to 3; 5 turns sontype seconds into whole minutes by integer division, so
			// 150 reads 2 min. An unlisted type leaves only the number prefix.
			switch (levelStar.type)
			{
			case 1:
				taskstarlabel[l].text += "complete the level";
				break;
			case 2:
				taskstarlabel[l].text += "at least " + levelStar.sontype + "% HP";
				break;
			case 3:
				switch (levelStar.sontype)
				{
				case 0:
					taskstarlabel[l].text += "kill all enemy";
					break;
				case 1:
					taskstarlabel[l].text += "shoot down all the fighters";
					break;
				case 2:
					taskstarlabel[l].text += "destroy all buildings";
					break;
				case 3:
					taskstarlabel[l].text += "destroy all warships";
					break;
				}
				break;
			case 4:
				switch (levelStar.sontype)
				{
				case 0:
					taskstarlabel[l].text += "protect all friendly units";
					break;
				case 1:
					taskstarlabel[l].text += "protect all friendly fighters";
					break;
				case 2:
					taskstarlabel[l].text += "protect all friendly buildings";
					break;
				case 3:
					taskstarlabel[l].text += "protect all friendly warships";
					break;
				}
				break;
			case 5:
				taskstarlabel[l].text += "finish the level in " + levelStar.sontype / 60 + " min";
				break;
			case 6:
				taskstarlabel[l].text += "latent task success";
				break;
			case 7:
				taskstarlabel[l].text += "success the speed competition";
				break;
			}
			if (stars[l])
			{
				starflag[l].enabled = true;
			}
			else
			{
				starflag[l].enabled = false;
			}
		}
		curgamelevel_info = TasksController.instance.curgamelevel;
		explabel.text = "" + curgamelevel_info.success_exp;
		moneylabel.text = "" + curgamelevel_info.success_gold;
		// The bar starts from allexp, read before add_exp runs below, so it animates from the old
		// total to the new one; the expshow call here also fixes the starting rank in showrankeui.
		curexp = GamePlayerprefs.instance.allexp;
		endexp = (int)curexp + curgamelevel_info.success_exp;
		rateexp = curgamelevel_info.success_exp / 2f;
		expshow((int)curexp);
		exprunflag = true;
		int dropnum = 0;
		// There are two drop slots, and dropid -1 hides a slot. Otherwise Range(1, 101) yields 1
		// to 100, so gailv is the percent chance: 30 drops on 30 of 100 rolls, and 100 or more
		// always drops. readpiece runs before addpiece adds the piece.
		for (int l = 0; l < 2; l++)
		{
			if (curgamelevel_info.dropitem[l].dropid == -1)
			{
				NGUITools.SetActive(getobj[l], false);
				continue;
			}
			if (UnityEngine.Random.Range(1, 101) <= curgamelevel_info.dropitem[l].gailv)
			{
				GamePlayerprefs.instance.readpiece();
				PieceData pieceData = DataController.instance.Getpiece(curgamelevel_info.dropitem[l].dropid);
				getpiece[l].enable(pieceData, 1);
				GamePlayerprefs.instance.addpiece(pieceData.id, 1);
				dropnum++;
			}
			else
			{
				NGUITools.SetActive(getobj[l], false);
			}
		}
		// With no drops, the two fixed items sit at x -30 and 30. With one drop they shift to -60
		// and 0, and whichever drop slot is still active moves to 60. With two drops, the
		// positions are left as they are.
		switch (dropnum)
		{
		case 0:
			fixobj[0].localPosition = new Vector3(-30f, -18f, 0f);
			fixobj[1].localPosition = new Vector3(30f, -18f, 0f);
			break;
		case 1:
			fixobj[0].localPosition = new Vector3(-60f, -18f, 0f);
			fixobj[1].localPosition = new Vector3(0f, -18f, 0f);
			if (UnityVersionUtil.IsActive(getobj[0]))
			{
				getobj[0].transform.localPosition = new Vector3(60f, -18f, 0f);
			}
			else
			{
				getobj[1].transform.localPosition = new Vector3(60f, -18f, 0f);
			}
			break;
		}
		// The event value is 5 plus the star count, for example 7 for two stars; the level result,
		// experience and gold are saved only after the screen is filled.
		Platform.flurryEvent_level(GlobalInf.CurrentLevel, 5 + starnum);
		GamePlayerprefs.instance.save_level_info(stars);
		GamePlayerprefs.instance.add_exp(curgamelevel_info.success_exp);
		GamePlayerprefs.instance.add_money(curgamelevel_info.success_gold);
	}

	public void expshow(int expnum)
	{
		// From level 19 up, the bar is full, the count text is empty and no next rank shows. Below
		// that, the bar is curexp over maxexp and sprites are named level.name, so level 3 shows
		// 3. plus name and 4. plus nextname.
		expdata exp = GamePlayerprefs.instance.GetExp(expnum);
		if (exp.level >= 19)
		{
			expslider.value = 1f;
			exp_label.text = string.Empty;
			currankflag.spriteName = "19." + exp.name;
			nextrankflag.enabled = false;
			currankflag.SetDimensions(56, 48);
			nextrankflag.SetDimensions(56, 48);
		}
		else
		{
			expslider.value = (float)exp.curexp / exp.maxexp;
			exp_label.text = "" + exp.curexp + "/" + exp.maxexp;
			currankflag.spriteName = "" + exp.level + "." + exp.name;
			nextrankflag.spriteName = "" + (exp.level + 1) + "." + exp.nextname;
			// Rank icons are 56x48 from level 15 up and 40x44 below 14; at 14 the current icon is
			// small and the next one, rank 15, is large.
			if (exp.level >= 15)
			{
				currankflag.SetDimensions(56, 48);
				nextrankflag.SetDimensions(56, 48);
			}
			else if (exp.level < 14)
			{
				currankflag.SetDimensions(40, 44);
				nextrankflag.SetDimensions(40, 44);
			}
			if (exp.level == 14)
			{
				currankflag.SetDimensions(40, 44);
				nextrankflag.SetDimensions(56, 48);
			}
		}
		// Called on every frame of the bar animation, so the rank popup can open mid-fill.
		showrankeui(exp.level);
	}

	public void showrankeui(int level)
	{
		// The first call holds the rank the result began with; the rank popup opens once, when
		// the filling bar first passes into a higher rank.
		if (!temp_first)
		{
			temp_first = true;
			firstlevel = level;
		}
		else if (!poprankui && level > firstlevel)
		{
			poprankui = true;
			gamebackctl.instance.ChangeGameUIstate(GameUIState.rankui);
			GameUIController.instance.showrankui.enable();
		}
	}

	public void OnClickmainBtn(GameObject btn)
	{
		Platform.HideFeatureView();
		MenuUIController.beginshow = BeginShow.main;
		// Time.timeScale is reset to 1 before leaving, so the menu scene runs at normal speed.
		Time.timeScale = 1f;
		// Both buttons load scene 2; "next" opens the menu on the level list of the next level's
		// island.
		Application.LoadLevel(2);
		MidLoading.loadlevel = 1;
	}

    public void OnClicknextBtn(GameObject btn)
	{
		Platform.HideFeatureView();
		MenuUIController.beginshow = BeginShow.level;
		MenuUIController.fromResultUI = true;
		Time.timeScale = 1f;
		Application.LoadLevel(2);
		MidLoading.loadlevel = 1;
	}

    public void showrate()
    {
		ratewi.alpha = 1f;
		animplay();
    }

	public void OnClickrateyesBtn(GameObject btn)
	{
		// Each way of closing the rating popup hides the widget and calls BackGameUIstate, undoing
		// the ChangeGameUIstate(rate) made in ShowStar.
		ratewi.alpha = 0f;
		gamebackctl.instance.BackGameUIstate();
		Platform.flurryEvent_guide_rate();
		Platform.Rating();
	}

	public void OnClickratecloseBtn(GameObject btn)
	{
		ratewi.alpha = 0f;
		gamebackctl.instance.BackGameUIstate();
	}

	public void animplay()
	{
		// Rewinds PopWinAnimation to its start and plays it forward.
		scaleanima["PopWinAnimation"].time = 0f;
		scaleanima["PopWinAnimation"].speed = 1f;
		scaleanima.Play();
	}

	public void dis_rate()
	{
		ratewi.alpha = 0f;
		gamebackctl.instance.BackGameUIstate();
	}

	public void disable()
	{
		NGUITools.SetActive(resultobj, false);
	}

	private void OnClickWatchVideoBtn(GameObject btn)
	{
		// Both the x2 button and the x5 popup button land here. The first callback adds gold on
		// top of the success_gold already granted in levelinfoshow: once more for x2 (double in
		// total) or four times more for x5 (five times in total). It then hides both offers so the
		// reward is offered only once; the second callback only resumes sounds.
		ADManager.Instance.ShowVideo(23, delegate()
			{
				MonoInstance<AudioController>.instance.resumeSounds();

				NGUITools.SetActive(x2orx5_label.gameObject, true);

				if (!isFiveReward)
				{
					GamePlayerprefs.instance.add_money(curgamelevel_info.success_gold);
					x2orx5_label.text = "X2";

				}
				else
				{
					GamePlayerprefs.instance.add_money(curgamelevel_info.success_gold * 4);
					x2orx5_label.text = "X5";
				}

				NGUITools.SetActive(doubleVideoBtn.gameObject, false);
				NGUITools.SetActive(fiveRewardObj, false);
			}, delegate()
			{
				MonoInstance<AudioController>.instance.resumeSounds();
			});
	}

	private void OnClickCloseFiveReward(GameObject btn)
	{
		NGUITools.SetActive(fiveRewardObj, false);
	}
}
