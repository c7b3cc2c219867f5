/*
 * Runs a garage menu screen. On enable it reads the player's rank and the selected plane's saved
 * lock state and purchase data, spawns that plane's model, and fills labels, stat bars, weapon
 * icons, stars and either a buy or an upgrade panel. Button handlers wired in Awake and Start
 * scroll the plane list, open a purchase confirmation that spends diamonds, money or pieces,
 * toggle a full-screen view, and hand off to other menu screens. Update animates the list scroll
 * and the four stat bars. A rewarded-video path counts views in PlayerPrefs to unlock plane
 * indices 1 and 2, then grants a daily reward capped at three views.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GarageUI : MonoBehaviour
{
	private GameObject uiobj;
	/// <summary>
	/// PlanePrefab and PlanePos share the plane index used by DS_Plane and PlaneData;
	/// planeinfo_show reads entry planeindex of each, so every array needs an entry per plane.
	/// </summary>
	public GameObject[] PlanePrefab;
	public PosRot[] PlanePos;
	/// <summary>
	/// Only one spawned model exists at a time: planeinfo_show destroys the previous one before
	/// instantiating, and disable destroys it when the screen closes.
	/// </summary>
	private GameObject planeobj;
	public UIEventListener rankbtn;
	public UISprite currankflag;
	public UILabel currankname;
	public UILabel planenamelabel;
	public List<UISprite> scrollsp;
	public List<UILabel> valuelabel;
	public UISprite needrankflag;
	public UIEventListener needrankbtn;
	public UISprite[] weaponflags;
	public UIEventListener[] weaponbtn;
	public UISprite[] twoweaponflag;
	/// <summary>
	/// curplanedata and planebuydata describe the plane currently shown; they are set in
	/// planeinfo_show and later read by the buy, rank and star handlers.
	/// </summary>
	private DataSave_Plane curplanedata;
	private plane_buy planebuydata;
	public UIWidget buywi;
	public UIWidget upgradewi;
	public UISprite buyflag;
	public UISprite lockflag;
	public UISprite buybtnflag;
	public UILabel buynumlabel;
	public UIEventListener buybtn;
	public UIEventListener upgradebtn;
	public UIEventListener piecebtn;
	public TweenPosition downlineAnima;
	public TweenPosition leftAnima;
	public TweenPosition rightAnima;
	public TweenAlpha showAnima;
	public UIEventListener showArea;
	public UIEventListener backshowbtn;
	public UIEventListener lastbtn;
	public UIWidget lastwi;
	public UIEventListener nextbtn;
	public UIWidget nextwi;
	public UIScrollBar planescroll;
	public UIScrollView planescrollview;
	public List<UISprite> planelock;
	public List<UIEventListener> planebtn;
	public Transform selecttra;
	/// <summary>
	/// Scroll animation state: OnClicklastBtn and OnClicknextBtn fill these fields, and Update
	/// consumes them until scrollmoveflag is cleared.
	/// </summary>
	private bool scrollmoveflag;
	private float starttime;
	private float intervaltime;
	private float endval;
	private float scrollrate;
	/// <summary>
	/// Set by planeinfo_show so Update eases the stat bars for about one second.
	/// </summary>
	private bool showinfoscroll;
	private float time_showinfo;
	/// <summary>
	/// Assigned only when the shown plane's unlocktype is 2; the piece handlers read it only in
	/// that case.
	/// </summary>
	private PieceData curpiece;
	public UIWidget confirmwi;
	public Animation confirmani;
	public UIEventListener okbtn;
	public UIEventListener closebtn;
	public UISprite spendflag;
	public UILabel spendnumlabel;
	public UISprite[] hintflags;
	public UIWidget hotsalewi;
	public UIEventListener hotsalebtn;
	public UISprite[] forstars;
	private expdata curexpdata;
	/// <summary>
	/// Guards OnClickclosebtn so the close animation and its delayed call are started once per
	/// opening.
	/// </summary>
	private bool isshowconfirm;
	public CountDownController countDownController;
	public UIEventListener adPlane1Btn;
	public UIEventListener adPlane2Btn;
	public UIEventListener adGemBtn;
	public UISprite adPlane1Sprite;
	public UISprite adPlane2Sprite;
	public UISprite adGemSprite;
	public UILabel countDownLabel;
	public UILabel leftWatchVideoTime1;
	public UILabel leftWatchVideoTime2;
	/// <summary>
	/// Fraction of the scroll bar moved by one arrow click; Update's rate of 0.4 per second over
	/// 0.5 seconds covers exactly this 0.2.
	/// </summary>
	private float scrollstep = 0.2f;
	/// <summary>
	/// Per-plane stat tables, indexed by plane index like the scroll fill tables below.
	/// planeinfo_show displays speed multiplied by 3.6 and truncated to an int; steer and handling
	/// are shown unchanged.
	/// </summary>
	private int[] speed = new int[]
	{
		160,
		172,
		176,
		180,
		186,
		188,
		192,
		194,
		198,
		200
	};
	private int[] steer = new int[]
	{
		20,
		26,
		34,
		39,
		46,
		54,
		59,
		64,
		70,
		76
	};
	private int[] handling = new int[]
	{
		30,
		32,
		35,
		39,
		41,
		46,
		52,
		58,
		65,
		70
	};
	/// <summary>
	/// Target fill amounts for the four stat bars, indexed by curselect; Update lerps each bar
	/// toward its entry.
	/// </summary>
	private float[] hpscroll = new float[]
	{
		0.3f,
		0.35f,
		0.4f,
		0.45f,
		0.5f,
		0.55f,
		0.65f,
		0.75f,
		0.85f,
		0.95f
	};
	private float[] speedscroll = new float[]
	{
		0.2f,
		0.3f,
		0.4f,
		0.45f,
		0.52f,
		0.6f,
		0.75f,
		0.8f,
		0.85f,
		0.9f
	};
	private float[] steeringscroll = new float[]
	{
		0.5f,
		0.55f,
		0.6f,
		0.65f,
		0.7f,
		0.75f,
		0.8f,
		0.85f,
		0.9f,
		0.95f
	};
	private float[] handlingscroll = new float[]
	{
		0.3f,
		0.4f,
		0.45f,
		0.48f,
		0.52f,
		0.55f,
		0.6f,
		0.65f,
		0.7f,
		0.8f
	};
	/// <summary>
	/// Indexed by the digit in the weapon button names weapon0 to weapon4.
	/// </summary>
	private string[] weaponname = new string[]
	{
		"Plate Armour",
		"Machine Gun",
		"Long-Range Missile",
		"Multiple Target Missile",
		"Missile lure"
	};
	/// <summary>
	/// -1 means no plane is selected; enable replaces it with its argument, and disable(true)
	/// restores it.
	/// </summary>
	private int curselect = -1;

	/// <summary>
	/// All three video buttons share one handler; which reward a finished video grants is decided
	/// from the saved state when it completes.
	/// </summary>
	private void Awake()
	{
		adPlane1Btn.onClick = OnClickWatchVideoBtn;
		adPlane2Btn.onClick = OnClickWatchVideoBtn;
		adGemBtn.onClick = OnClickWatchVideoBtn;
	}

	/// <summary>
	/// Plane buttons use += so any listeners already attached are kept; the other buttons have
	/// their single handler replaced.
	/// </summary>
	private void Start()
	{
		for (int i = 0; i < planebtn.Count; i++)
		{
			planebtn[i].onClick += OnClickPlaneBtn;
		}
		rankbtn.onClick = OnClickjunxianBtn;
		lastbtn.onClick = OnClicklastBtn;
		nextbtn.onClick = OnClicknextBtn;
		buybtn.onClick = OnClickBuyBtn;
		upgradebtn.onClick += OnClickupgradeBtn;
		okbtn.onClick = OnClickBuyOKbtn;
		closebtn.onClick = OnClickclosebtn;
		showArea.onDrag = OnDragshowarea;
		backshowbtn.onClick = backshowarea;
		piecebtn.onClick = OnClickpiecebtn;
		needrankbtn.onClick = OnClickneedrankbtn;
		for (int j = 0; j < weaponbtn.Length; j++)
		{
			weaponbtn[j].onClick = OnClickweaponBtn;
		}
		hotsalebtn.onClick = OnClickhotsalebtn;
	}

	/// <summary>
	/// Picks at most one video icon in priority order: plane index 1 while locked, then plane index
	/// 2 while locked, then the daily gem reward. A locked plane whose view count has already
	/// reached its target leaves every icon as it was, with adsprite null.
	/// </summary>
	private void RefreshADButton(int currentTime)
	{
		UISprite adsprite = null;
		if (MenuPlayerprefs.instance.DS_Plane[1].islock == 1)
		{
			int plane2times = PlayerPrefs.GetInt("Plane2TotelWatchVideoTimes", 0);
			if (plane2times < 4)
			{
				adsprite = adPlane1Sprite;
				NGUITools.SetActive(adPlane1Sprite.gameObject, true);
				NGUITools.SetActive(adPlane2Sprite.gameObject, false);
				NGUITools.SetActive(adGemSprite.gameObject, false);
				// Remaining views to unlock: after 1 saved view the label shows 3.
				leftWatchVideoTime1.text = (4 - plane2times).ToString();
			}
		}
		else
		{
			if (MenuPlayerprefs.instance.DS_Plane[2].islock == 1)
			{
				int plane3times = PlayerPrefs.GetInt("Plane3TotelWatchVideoTimes", 0);
				if (plane3times < 7)
				{
					adsprite = adPlane2Sprite;
					NGUITools.SetActive(adPlane1Sprite.gameObject, false);
					NGUITools.SetActive(adPlane2Sprite.gameObject, true);
					NGUITools.SetActive(adGemSprite.gameObject, false);
					leftWatchVideoTime2.text = (7 - plane3times).ToString();
				}
			}
			else if (!TodayWatchVideoTimesFull())
			{
				int todaytimes = PlayerPrefs.GetInt("GarageEverydayWatchVideoTimes", 0);
				if (todaytimes < 3)
				{
					adsprite = adGemSprite;
					NGUITools.SetActive(adPlane1Sprite.gameObject, false);
					NGUITools.SetActive(adPlane2Sprite.gameObject, false);
					NGUITools.SetActive(adGemSprite.gameObject, true);
				}
				// Counter at or above the daily limit hides all three icons, and adsprite stays
				// null so no collider is touched.
				if (todaytimes >= 3)
				{
					adsprite = null;
					NGUITools.SetActive(adPlane1Sprite.gameObject, false);
					NGUITools.SetActive(adPlane2Sprite.gameObject, false);
					NGUITools.SetActive(adGemSprite.gameObject, false);
				}
			}
			else
			{
				adsprite = null;
				NGUITools.SetActive(adPlane1Sprite.gameObject, false);
				NGUITools.SetActive(adPlane2Sprite.gameObject, false);
				NGUITools.SetActive(adGemSprite.gameObject, false);
			}
		}
		if (adsprite != null)
		{
			// When no ad is ready the chosen icon is greyed and its collider disabled, so it
			// cannot be clicked.
			if (Platform.IsUnityAdsReady())
			{
				adsprite.color = new Color(1f, 1f, 1f, 1f);
				adsprite.collider.enabled = true;
			}
			else
			{
				adsprite.color = new Color(0.4f, 0.4f, 0.4f, 1f);
				adsprite.collider.enabled = false;
			}
		}
		if (currentTime == 0 || TodayWatchVideoTimesFull())
		{
			NGUITools.SetActive(countDownLabel.gameObject, false);
		}
		else
		{
			NGUITools.SetActive(countDownLabel.gameObject, true);
			// Seconds are split into minutes and seconds, each padded to two digits: 125 shows as
			// 02:05.
			countDownLabel.text = $"{currentTime / 60:D2}:{currentTime % 60:D2}";
		}
	}

	/// <summary>
	/// Refreshes everything that depends on saved progress: rank, store data, lock icons and scroll
	/// position, the two weapon-unlock tints (white when unlocked, black otherwise) and the hint
	/// flags.
	/// </summary>
	public void init_ui_info()
	{
		personinfo_show();
		MenuPlayerprefs.instance.readStoreData();
		initscroll();
		if (MenuPlayerprefs.instance.getmultipleisunlock())
		{
			twoweaponflag[0].color = Color.white;
		}
		else
		{
			twoweaponflag[0].color = Color.black;
		}
		if (MenuPlayerprefs.instance.getmissisunlock())
		{
			twoweaponflag[1].color = Color.white;
		}
		else
		{
			twoweaponflag[1].color = Color.black;
		}
		if (MenuPlayerprefs.instance.menufirst == 2)
		{
			MenuUIController.instance.enable_guideui(false);
		}
		show_hintflag(curexpdata.level);
	}

	private void Update()
	{
		if (scrollmoveflag)
		{
			// A press on the scroll view by the player cancels the automatic move, so the two
			// never fight.
			if (planescrollview.isbepress)
			{
				scrollmoveflag = false;
				return;
			}
			if (Time.time - starttime < intervaltime)
			{
				planescroll.value += Time.deltaTime * scrollrate;
				// Stops early if the bar has drifted more than one step from its target; otherwise
				// the time window ends and the value snaps to endval.
				if (Mathf.Abs(planescroll.value - endval) > scrollstep)
				{
					scrollmoveflag = false;
				}
			}
			else
			{
				planescroll.value = endval;
				scrollmoveflag = false;
			}
		}
		if (showinfoscroll)
		{
			time_showinfo += Time.deltaTime;
			// The lerp factor of 5 times deltaTime eases each bar toward its target; after one
			// second the easing stops wherever the bar has reached.
			scrollsp[0].fillAmount = Mathf.Lerp(scrollsp[0].fillAmount, hpscroll[curselect], 5f * Time.deltaTime);
			scrollsp[1].fillAmount = Mathf.Lerp(scrollsp[1].fillAmount, speedscroll[curselect], 5f * Time.deltaTime);
			scrollsp[2].fillAmount = Mathf.Lerp(scrollsp[2].fillAmount, steeringscroll[curselect], 5f * Time.deltaTime);
			scrollsp[3].fillAmount = Mathf.Lerp(scrollsp[3].fillAmount, handlingscroll[curselect], 5f * Time.deltaTime);
			if (time_showinfo > 1f)
			{
				showinfoscroll = false;
				time_showinfo = 0f;
			}
		}
	}

	/// <summary>
	/// A plane's hint flag shows when the given rank reaches the plane's unlock level and its saved
	/// hint is still 1. Returns whether any flag is shown, checking the first ten planes only.
	/// </summary>
	public bool show_hintflag(int ranklevel)
	{
		bool result = false;
		for (int i = 0; i < 10; i++)
		{
			// A local, so the selected plane's planebuydata is kept.
			plane_buy hintdata = MenuDataController.instance.PlaneData[i];
			if (ranklevel >= hintdata.unlocklevel && MenuPlayerprefs.instance.planehint[i] == 1)
			{
				hintflags[i].enabled = true;
				result = true;
			}
			else
			{
				hintflags[i].enabled = false;
			}
		}
		return result;
	}

	/// <summary>
	/// Rebuilds the whole detail panel for one plane and replaces the 3D model. Owned planes
	/// (islock 0) show the upgrade panel. Locked planes show the buy panel with a price by
	/// unlocktype: 0 diamonds, 1 money, 2 pieces as owned/required, for example 3/10.
	/// </summary>
	public void planeinfo_show(int planeindex)
	{
		curplanedata = MenuPlayerprefs.instance.DS_Plane[planeindex];
		planebuydata = MenuDataController.instance.PlaneData[planeindex];
		planenamelabel.text = planebuydata.name;
		if (planeobj != null)
		{
			DestroyObject(planeobj);
		}
		planeobj = Instantiate(PlanePrefab[planeindex]) as GameObject;
		planeobj.transform.position = PlanePos[planeindex].pos;
		planeobj.transform.rotation = Quaternion.Euler(PlanePos[planeindex].rot);
		if (curplanedata.islock == 0)
		{
			buywi.alpha = 0f;
			upgradewi.alpha = 1f;
			hotsalewi.alpha = 0f;
		}
		else
		{
			// A rank below the unlock level shows the grey button sprite and the lock icon;
			// OnClickBuyBtn enforces the same test.
			if (curexpdata.level >= planebuydata.unlocklevel)
			{
				buybtnflag.spriteName = "JS_anNiu";
				lockflag.enabled = false;
			}
			else
			{
				buybtnflag.spriteName = "JS_anNiuHui";
				lockflag.enabled = true;
			}
			buywi.alpha = 1f;
			upgradewi.alpha = 0f;
			switch (planebuydata.unlocktype)
			{
			case 0:
				buyflag.spriteName = "GY_zuanShi_01";
				buyflag.SetDimensions(32, 24);
				spendflag.spriteName = "GY_zuanShi_01";
				spendflag.SetDimensions(32, 24);
				buynumlabel.text = "" + planebuydata.unlocknum;
				spendnumlabel.text = "" + planebuydata.unlocknum;
				break;
			case 1:
				buyflag.spriteName = "CZ_jinBi_02";
				buyflag.SetDimensions(32, 25);
				spendflag.spriteName = "CZ_jinBi_02";
				spendflag.SetDimensions(32, 25);
				buynumlabel.text = "" + planebuydata.unlocknum;
				spendnumlabel.text = "" + planebuydata.unlocknum;
				break;
			case 2:
				curpiece = MenuDataController.instance.Getpiece(planebuydata.id);
				buyflag.spriteName = "GY_SP_" + curpiece.id;
				buyflag.SetDimensions(36, 33);
				spendflag.spriteName = "GY_SP_" + curpiece.id;
				spendflag.SetDimensions(36, 33);
				buynumlabel.text = MenuPlayerprefs.instance.piecenum[curpiece.id] + "/" + planebuydata.unlocknum;
				spendnumlabel.text = MenuPlayerprefs.instance.piecenum[curpiece.id] + "/" + planebuydata.unlocknum;
				break;
			}
			// The hot-sale badge appears only for plane index 2 when saleid is 0, or plane index 5
			// when saleid is 2.
			if ((planeindex == 2 && MenuPlayerprefs.instance.saleid == 0) || (planeindex == 5 && MenuPlayerprefs.instance.saleid == 2))
			{
				hotsalewi.alpha = 1f;
			}
			else
			{
				hotsalewi.alpha = 0f;
			}
		}
		valuelabel[0].text = "" + planebuydata.hp;
		valuelabel[1].text = "" + (int)(speed[planeindex] * 3.6f);
		valuelabel[2].text = "" + steer[planeindex];
		valuelabel[3].text = "" + handling[planeindex];
		showinfoscroll = true;
		time_showinfo = 0f;
		// The first planebuydata.weapons icons are shown: with 3 weapons, icons 0 to 2 are visible
		// and 3 to 4 hidden.
		for (int i = 0; i < 5; i++)
		{
			if (i + 1 <= planebuydata.weapons)
			{
				weaponflags[i].alpha = 1f;
			}
			else
			{
				weaponflags[i].alpha = 0f;
			}
		}
		// An unlock level of -1 displays rank 1, using the name at index 0; other levels use the
		// name at unlocklevel - 1, with a larger sprite from level 15 up.
		if (planebuydata.unlocklevel == -1)
		{
			needrankflag.spriteName = "1." + MenuPlayerprefs.instance.getplayername(0);
			needrankflag.SetDimensions(30, 33);
		}
		else
		{
			needrankflag.spriteName = planebuydata.unlocklevel + "." + MenuPlayerprefs.instance.getplayername(planebuydata.unlocklevel - 1);
			if (planebuydata.unlocklevel >= 15)
			{
				needrankflag.SetDimensions(40, 34);
			}
			else
			{
				needrankflag.SetDimensions(30, 33);
			}
		}
		show_star();
	}

	/// <summary>
	/// star is scaled by 10 and truncated. For 3.5, fstarnum is 35, giving three full stars and a
	/// half star at index 3. Any nonzero tenths digit yields a half star, and remaining sprites are
	/// disabled.
	/// </summary>
	public void show_star()
	{
		int fstarnum = (int)(planebuydata.star * 10f);
		int fullstars = fstarnum / 10;
		bool halfstar = fstarnum % 10 != 0;
		for (int i = 0; i < forstars.Length; i++)
		{
			if (i < fullstars)
			{
				forstars[i].spriteName = "JS_xing2";
				forstars[i].enabled = true;
			}
			else if (i == fullstars && halfstar)
			{
				forstars[i].spriteName = "JS_banXing";
				forstars[i].enabled = true;
			}
			else
			{
				forstars[i].enabled = false;
			}
		}
	}

	/// <summary>
	/// Lock icons mirror the saved islock flag for the first ten planes.
	/// </summary>
	public void initscroll()
	{
		for (int i = 0; i < 10; i++)
		{
			if (MenuPlayerprefs.instance.DS_Plane[i].islock == 1)
			{
				planelock[i].enabled = true;
			}
			else
			{
				planelock[i].enabled = false;
			}
		}
		// Centres the list on the selection: curselect 2 gives 0, 9 gives 1, and 5 gives 3/7,
		// about 0.43.
		planescroll.value = (curselect - 2) / 7f;
	}

	/// <summary>
	/// The level is clamped to 19 inside curexpdata itself, so later rank comparisons in this class
	/// also see 19. Flags from level 15 up use the larger 56x48 size.
	/// </summary>
	public void personinfo_show()
	{
		curexpdata = MenuPlayerprefs.instance.GetExp();
		if (curexpdata.level >= 19)
		{
			curexpdata.level = 19;
			currankflag.spriteName = "19." + curexpdata.name;
			currankname.text = curexpdata.name;
			currankflag.SetDimensions(56, 48);
			return;
		}
		currankflag.spriteName = "" + curexpdata.level + "." + curexpdata.name;
		currankname.text = curexpdata.name;
		if (curexpdata.level >= 15)
		{
			currankflag.SetDimensions(56, 48);
		}
		else
		{
			currankflag.SetDimensions(40, 44);
		}
	}

	/// <summary>
	/// Hides the left arrow within 0.01 of the start and the right arrow within 0.01 of the end;
	/// alpha is written only when it changes.
	/// </summary>
	public void ChangeScroll()
	{
		if (planescroll.value < 0.01f)
		{
			lastwi.alpha = 0f;
		}
		else if (lastwi.alpha != 1f)
		{
			lastwi.alpha = 1f;
		}
		if (planescroll.value > 0.99f)
		{
			nextwi.alpha = 0f;
		}
		else if (nextwi.alpha != 1f)
		{
			nextwi.alpha = 1f;
		}
	}

	/// <summary>
	/// The selection is kept (isreset false), so returning to the garage shows the same plane.
	/// </summary>
	public void OnClickupgradeBtn(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		disable(isreset: false);
		MenuUIController.instance.enable_upgradeui(curselect);
	}

	/// <summary>
	/// With enough rank, the confirmation pops in with its animation played forward from time 0,
	/// and the menu state moves to confirm_buyplane. Otherwise a hint names the required rank.
	/// </summary>
	public void OnClickBuyBtn(GameObject btn)
	{
		if (curexpdata.level >= planebuydata.unlocklevel)
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
			isshowconfirm = true;
			confirmwi.alpha = 1f;
			confirmani["PopWinAnimation"].time = 0f;
			confirmani["PopWinAnimation"].speed = 1f;
			confirmani.Play();
			MenuBackController.instance.ChangeMenuUIstate(MenuUIState.confirm_buyplane);
		}
		else
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_pophit);
			MenuUIController.instance.enable_hitinfoui(hitinfoid.rank, MenuPlayerprefs.instance.getplayername(planebuydata.unlocklevel - 1));
		}
	}

	/// <summary>
	/// Uses the same index mapping as the need-rank sprite, so -1 refers to the first rank name.
	/// </summary>
	public void OnClickneedrankbtn(GameObject btn)
	{
		if (planebuydata.unlocklevel == -1)
		{
			MenuUIController.instance.enable_hitinfoui(hitinfoid.rank, MenuPlayerprefs.instance.getplayername(0));
		}
		else
		{
			MenuUIController.instance.enable_hitinfoui(hitinfoid.rank, MenuPlayerprefs.instance.getplayername(planebuydata.unlocklevel - 1));
		}
	}

	/// <summary>
	/// Button names other than weapon0 to weapon4 are ignored.
	/// </summary>
	public void OnClickweaponBtn(GameObject btn)
	{
		switch (btn.name)
		{
		case "weapon0":
			MenuUIController.instance.enable_hitinfoui(hitinfoid.garageweapon, weaponname[0]);
			break;
		case "weapon1":
			MenuUIController.instance.enable_hitinfoui(hitinfoid.garageweapon, weaponname[1]);
			break;
		case "weapon2":
			MenuUIController.instance.enable_hitinfoui(hitinfoid.garageweapon, weaponname[2]);
			break;
		case "weapon3":
			MenuUIController.instance.enable_hitinfoui(hitinfoid.garageweapon, weaponname[3]);
			break;
		case "weapon4":
			MenuUIController.instance.enable_hitinfoui(hitinfoid.garageweapon, weaponname[4]);
			break;
		}
	}

	/// <summary>
	/// On a successful spend, the lock is saved, the list lock icon hidden, and the panel redrawn
	/// so it switches to upgrade before the menu state is popped. On failure, the charge screen
	/// opens (1 after diamonds, 0 after money) or the piece screen opens. The confirmation is
	/// hidden in every case.
	/// </summary>
	public void OnClickBuyOKbtn(GameObject btn)
	{
		switch (planebuydata.unlocktype)
		{
		case 0:
			if (MenuPlayerprefs.instance.DecDiamond(planebuydata.unlocknum))
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_BUY);
				MenuPlayerprefs.instance.save_plane_lock(curselect);
				planelock[curselect].enabled = false;
				planeinfo_show(curselect);
				MenuBackController.instance.BackMenuUIstate();
			}
			else
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);
				MenuUIController.instance.enable_chargeui(1);
			}
			break;
		case 1:
			if (MenuPlayerprefs.instance.DecMoney(planebuydata.unlocknum))
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_BUY);
				MenuPlayerprefs.instance.save_plane_lock(curselect);
				planelock[curselect].enabled = false;
				planeinfo_show(curselect);
				MenuBackController.instance.BackMenuUIstate();
			}
			else
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);
				MenuUIController.instance.enable_chargeui(0);
			}
			break;
		case 2:
			if (MenuPlayerprefs.instance.DecPiece(curpiece.id, planebuydata.unlocknum))
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_BUY);
				MenuPlayerprefs.instance.save_plane_lock(curselect);
				// Piece purchases also record the piece flag for the spent piece id.
				MenuPlayerprefs.instance.savepieceflag(curpiece.id);
				planelock[curselect].enabled = false;
				planeinfo_show(curselect);
				MenuBackController.instance.BackMenuUIstate();
			}
			else
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_pophit);
				MenuUIController.instance.enable_getpieceui(curpiece);
			}
			break;
		}
		confirmwi.alpha = 0f;
	}

	public void OnClickpiecebtn(GameObject btn)
	{
		if (planebuydata.unlocktype == 2)
		{
			MenuUIController.instance.enable_getpieceui(curpiece);
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		}
	}

	/// <summary>
	/// Plays the popup animation backwards from its end, then schedules confirmClose once the
	/// clip's length has elapsed.
	/// </summary>
	public void OnClickclosebtn(GameObject btn)
	{
		if (isshowconfirm)
		{
			isshowconfirm = false;
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
			confirmani["PopWinAnimation"].time = confirmani.clip.length;
			confirmani["PopWinAnimation"].speed = -1f;
			confirmani.Play();
			Invoke("confirmClose", confirmani.clip.length);
		}
	}

	public void confirmClose()
	{
		// A back press during the close animation runs this at once; the pending call is then
		// dropped, so the state is popped once.
		CancelInvoke("confirmClose");
		confirmwi.alpha = 0f;
		MenuBackController.instance.BackMenuUIstate();
	}

	/// <summary>
	/// Ignored while a move is running or at the start. Near the start the move is shortened: from
	/// 0.1 the time becomes 0.1/0.2 * 0.5 = 0.25 s, and at rate -0.4 that covers the remaining 0.1
	/// to reach 0.
	/// </summary>
	public void OnClicklastBtn(GameObject btn)
	{
		if (!scrollmoveflag && planescroll.value != 0f)
		{
			scrollmoveflag = true;
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);
			starttime = Time.time;
			intervaltime = 0.5f;
			scrollrate = -0.4f;
			endval = planescroll.value - scrollstep;
			if (planescroll.value < scrollstep)
			{
				intervaltime = planescroll.value / scrollstep * intervaltime;
				endval = 0f;
			}
		}
	}

	/// <summary>
	/// Mirror of OnClicklastBtn: from 0.9 the move lasts 0.25 s and ends at 1.
	/// </summary>
	public void OnClicknextBtn(GameObject btn)
	{
		if (!scrollmoveflag && planescroll.value != 1f)
		{
			scrollmoveflag = true;
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);
			starttime = Time.time;
			intervaltime = 0.5f;
			scrollrate = 0.4f;
			endval = planescroll.value + scrollstep;
			if (1f - planescroll.value < scrollstep)
			{
				intervaltime = (1f - planescroll.value) / scrollstep * intervaltime;
				endval = 1f;
			}
		}
	}

	/// <summary>
	/// The plane index is taken from the button name item0, item1, and so on; names with no match
	/// do nothing.
	/// </summary>
	public void OnClickPlaneBtn(GameObject btn)
	{
		for (int i = 0; i < planebtn.Count; i++)
		{
			if (btn.name.Equals("item" + i))
			{
				clickplaneitem(i);
				break;
			}
		}
	}

	/// <summary>
	/// Clicking the already selected plane does nothing. Otherwise the selection marker is
	/// reparented under the clicked button, the panel is rebuilt, and a shown hint is cleared and
	/// saved so it stays hidden.
	/// </summary>
	public void clickplaneitem(int index)
	{
		if (curselect != index)
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
			selecttra.parent = planebtn[index].transform;
			selecttra.localPosition = Vector3.zero;
			curselect = index;
			planeinfo_show(index);
			if (hintflags[index].enabled)
			{
				hintflags[index].enabled = false;
				MenuPlayerprefs.instance.set_planehint(index);
			}
		}
	}

	/// <summary>
	/// The squared drag length must reach 64 times the UI ratio, for example a length of 8 when the
	/// ratio is 1. The state check makes the full-screen transition start only once per entry.
	/// </summary>
	public void OnDragshowarea(GameObject btn, Vector2 delta)
	{
		if (MenuBackController.instance.curstate != MenuUIState.showplaneui && Vector2.SqrMagnitude(delta) >= 64f * GlobalInf.ratioReltoUI)
		{
			MenuBackController.instance.ChangeMenuUIstate(MenuUIState.showplaneui);
			MenuUIController.instance.uplineui.AnimaPlayF();
			downlineAnima.PlayForward();
			leftAnima.PlayForward();
			rightAnima.PlayForward();
			showAnima.PlayForward();
			MenuUIController.instance.jikucam.startfun();
		}
	}

	/// <summary>
	/// Reverses each animation started by OnDragshowarea and resets the camera rotation.
	/// </summary>
	public void backshowarea(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);
		MenuBackController.instance.BackMenuUIstate();
		MenuUIController.instance.uplineui.AnimaPlayR();
		downlineAnima.PlayReverse();
		leftAnima.PlayReverse();
		rightAnima.PlayReverse();
		showAnima.PlayReverse();
		MenuUIController.instance.jikucam.ResetRotate();
	}

	public void OnClickjunxianBtn(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		MenuUIController.instance.enable_junxianui();
	}

	public void OnClickhotsalebtn(GameObject btn)
	{
		MenuUIController.instance.AutoSaleui();
	}

	/// <summary>
	/// A previous selection survives across openings; num is used only when curselect is -1.
	/// </summary>
	public void enable(int num)
	{
		if (uiobj == null)
		{
			uiobj = gameObject;
		}
		NGUITools.SetActive(uiobj, state: true);
		if (curselect == -1)
		{
			curselect = num;
		}
		// The rank is read before planeinfo_show, which compares it with the plane's unlock level.
		personinfo_show();
		planeinfo_show(curselect);
		selecttra.parent = planebtn[curselect].transform;
		selecttra.localPosition = Vector3.zero;
		init_ui_info();
		RefreshADButton(0);
	}

	/// <summary>
	/// isreset true forgets the selection, so the next enable starts from its argument.
	/// </summary>
	public void disable(bool isreset)
	{
		if (isreset)
		{
			curselect = -1;
		}
		NGUITools.SetActive(uiobj, state: false);
		if (planeobj != null)
		{
			DestroyObject(planeobj);
		}
	}

	/// <summary>
	/// Returns 1 or 2 when plane index 1 or 2 is already unlocked, checked in that order; otherwise
	/// -1 once three daily views are used, else 3.
	/// </summary>
	private int GetAdIconIndex()
	{
		if (MenuPlayerprefs.instance.DS_Plane[1].islock == 0)
		{
			return 1;
		}
		if (MenuPlayerprefs.instance.DS_Plane[2].islock == 0)
		{
			return 2;
		}
		int todaytimes = PlayerPrefs.GetInt("GarageEverydayWatchVideoTimes", 0);
		if (todaytimes >= 3)
		{
			return -1;
		}
		return 3;
	}

	/// <summary>
	/// AddWatchVideoTimes runs when the video completes; the other callback only resumes audio.
	/// </summary>
	private void OnClickWatchVideoBtn(GameObject btn)
	{
		ADManager.Instance.ShowVideo(22, AddWatchVideoTimes, delegate
		{
			MonoInstance<AudioController>.instance.resumeSounds();
		});
	}

	/// <summary>
	/// Each view is counted and saved before the threshold checks. The 4th saved view of plane
	/// index 1 unlocks and selects it, then shows the next icon; the 7th view does the same for
	/// plane index 2.
	/// </summary>
	private void AddWatchVideoTimes()
	{
		MonoInstance<AudioController>.instance.resumeSounds();
		int times;
		if (MenuPlayerprefs.instance.DS_Plane[1].islock == 1)
		{
			times = PlayerPrefs.GetInt("Plane2TotelWatchVideoTimes", 0);
			times++;
			PlayerPrefs.SetInt("Plane2TotelWatchVideoTimes", times);
			if (times < 4)
			{
				NGUITools.SetActive(adPlane1Sprite.gameObject, true);
				NGUITools.SetActive(adPlane2Sprite.gameObject, false);
				NGUITools.SetActive(adGemSprite.gameObject, false);
				leftWatchVideoTime1.text = (4 - times).ToString();
			}
			else if (times == 4)
			{
				MenuPlayerprefs.instance.save_plane_lock(1);
				planelock[1].enabled = false;
				curselect = 1;
				selecttra.parent = planebtn[curselect].transform;
				selecttra.localPosition = Vector3.zero;
				planeinfo_show(1);
				NGUITools.SetActive(adPlane1Sprite.gameObject, false);
				if (MenuPlayerprefs.instance.DS_Plane[2].islock == 1)
				{
					NGUITools.SetActive(adPlane2Sprite.gameObject, true);
					NGUITools.SetActive(adGemSprite.gameObject, false);
					leftWatchVideoTime2.text = "7";
				}
				else
				{
					NGUITools.SetActive(adPlane2Sprite.gameObject, false);
					NGUITools.SetActive(adGemSprite.gameObject, true);
				}
			}
			return;
		}
		if (MenuPlayerprefs.instance.DS_Plane[2].islock == 1)
		{
			times = PlayerPrefs.GetInt("Plane3TotelWatchVideoTimes", 0);
			times++;
			PlayerPrefs.SetInt("Plane3TotelWatchVideoTimes", times);
			if (times < 7)
			{
				NGUITools.SetActive(adPlane1Sprite.gameObject, false);
				NGUITools.SetActive(adPlane2Sprite.gameObject, true);
				NGUITools.SetActive(adGemSprite.gameObject, false);
				leftWatchVideoTime2.text = (7 - times).ToString();
			}
			else if (times == 7)
			{
				MenuPlayerprefs.instance.save_plane_lock(2);
				planelock[2].enabled = false;
				curselect = 2;
				selecttra.parent = planebtn[curselect].transform;
				selecttra.localPosition = Vector3.zero;
				planeinfo_show(2);
				NGUITools.SetActive(adPlane1Sprite.gameObject, false);
				NGUITools.SetActive(adPlane2Sprite.gameObject, false);
				NGUITools.SetActive(adGemSprite.gameObject, true);
			}
			return;
		}
		// Each daily view grants 10 diamonds and 1000 money. On the view that brings the count to
		// 3, the count resets to 0 and today's date is stored, so TodayWatchVideoTimesFull stays
		// true until the date changes.
		if (!TodayWatchVideoTimesFull())
		{
			times = PlayerPrefs.GetInt("GarageEverydayWatchVideoTimes", 0);
			if (times < 3)
			{
				MenuUIController.instance.ShowPopUp(3, 1000, 10);
				MenuPlayerprefs.instance.AddDiamond(10, false);
				MenuPlayerprefs.instance.AddMoney(1000, false);
				times++;
				PlayerPrefs.SetInt("GarageEverydayWatchVideoTimes", times);
			}
			if (times >= 3)
			{
				NGUITools.SetActive(adPlane1Sprite.gameObject, false);
				NGUITools.SetActive(adPlane2Sprite.gameObject, false);
				NGUITools.SetActive(adGemSprite.gameObject, false);
				PlayerPrefs.SetInt("GarageEverydayWatchVideoTimes", 0);
				PlayerPrefs.SetString("GarageLastWatchVideoDay", DateTime.Today.ToString());
			}
		}
	}

	/// <summary>
	/// True when the stored date string equals today's or when three views are already counted.
	/// Because the counter resets whenever the date is stored, the date comparison is what blocks
	/// further views; on a new day three more are allowed.
	/// </summary>
	private bool TodayWatchVideoTimesFull()
	{
		string today = DateTime.Today.ToString();
		string lastday = PlayerPrefs.GetString("GarageLastWatchVideoDay");
		if (today.Equals(lastday))
		{
			return true;
		}
		int todaytimes = PlayerPrefs.GetInt("GarageEverydayWatchVideoTimes", 0);
		if (todaytimes >= 3)
		{
			return true;
		}
		return false;
	}
}
