/*
 * Drives the main menu screen: it lists the unlocked planes with a row of page dots and prev/next
 * buttons, shows the selected plane's level, name and stars, the player's rank badge, red-dot
 * hints and a timed sale offer, and routes each button to a MenuUIController screen. enable
 * activates the object and runs init_ui_info, which reads saved data, builds the plane list and
 * starts the sale countdown that Update then ticks once per second. Buttons that leave the screen
 * go through disable, which saves the selected plane as the start plane and copies it into
 * GlobalInf before the next screen opens.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainUI : MonoBehaviour {
    GameObject uiobj;
    
    public UIEventListener rewardbtn;
    public UIEventListener storebtn;
    public UIEventListener battlebtn;
    public UIEventListener challengebtn;
    public UIEventListener moregamebtn;
    
    public UIEventListener lastbtn;
    public UIEventListener nextbtn;
    public UIEventListener salebtn;
    public UIEventListener dailybtn;
    public UIEventListener settingbtn;
    public UIEventListener boxbtn;
    public UIEventListener adbtn;           //插屏角标

    public GameObject saleobj;
    public UILabel saletimelabel;

    public UISprite lastsp;
	public UISprite nextsp;

    /// <summary>
    /// Plane id currently shown; it indexes MenuDataController.PlaneData and is what disable saves
    /// as the start plane.
    /// </summary>
    int CurPlane;
    int CurIndex;           //当前飞机的下标

    public List<int> Planelist;
    public UISprite[] points;
    public Transform selectpoint;
    /// <summary>
    /// Length of one sale window in seconds, since caltime drops by one each second: 172800 seconds
    /// is 48 hours.
    /// </summary>
    int saletime = 172800;

    public UILabel planelevellabel;
    public UILabel planenamelabel;
    public UISprite currankflag;
    public UILabel currankname;

    public UIEventListener junxianbtn;

    public UISprite[] forstars;

    public TweenPosition downlineanima;
    public TweenAlpha midareaanima;
    public Transform downlinetra;
    public UIWidget midareawi;

    public UISprite moregamehint;
    public UISprite rewardhint;
    public UISprite challengehint;
    public UISprite dailyhint;
    public UISprite storehint;

    /// <summary>
    /// True while the sale banner is visible and Update should tick its countdown.
    /// </summary>
    bool showsaletime=false;
    /// <summary>
    /// Makes the entry animation play only on the first init_ui_info of this instance.
    /// </summary>
    bool isfirstshow = true;

    long sale_sarttime;
    long curtime;
    int intersec;
    /// <summary>
    /// Remaining sale seconds; static, so it is shared by all instances and outlives this
    /// component.
    /// </summary>
    public static int caltime = 0;
    float temptime=0;

    /// <summary>
    /// Challenge id found by the last showhint and passed on when the challenge screen opens; -1
    /// means no challenge hint.
    /// </summary>
    int chahintid;
    /// <summary>
    /// Set by personinfo_show; showhint reads its level, so personinfo_show has to run before it.
    /// </summary>
    expdata curexpdata;

    float clicktime;
    /// <summary>
    /// Debounce for the prev/next buttons: a click sets this and Update clears it after one second,
    /// so quicker clicks are ignored.
    /// </summary>
    bool clickflag = false;

    /// <summary>
    /// Static, so it is false only for the first MainUI started in this run; that first Start skips
    /// the full-screen ad and every later one requests it.
    /// </summary>
    static bool isFirstLoad = false;
	// Use this for initialization
	void Start () {
        if (isFirstLoad)
            ADManager.Instance.ShowFullScreenAd(10, 0.3f);
        else
            isFirstLoad = true;

        rewardbtn.onClick = OnClickrewardBtn;
        storebtn.onClick += OnClickstoreBtn;
        battlebtn.onClick += OnClickbattleBtn;
        challengebtn.onClick = OnClickchallengeBtn;
        lastbtn.onClick = OnClicklastBtn;
        nextbtn.onClick = OnClicknextBtn;
        junxianbtn.onClick = OnClickjunxianBtn;
        moregamebtn.onClick = OnClickmoregameBtn;
        salebtn.onClick = OnClicksaleBtn;
        dailybtn.onClick = OnClickdailyBtn;
        settingbtn.onClick = OnClicksetBtn;

        boxbtn.onClick = OnClickboxbtn;
        adbtn.onClick = OnClickadBtn;
	}
	
	// Update is called once per frame
	void Update () {
        if (clickflag == true)
        {
            clicktime += Time.deltaTime;
            if (clicktime >= 1f)
            {
                clickflag = false;
                clicktime = 0f;
            }
        }
        if (showsaletime == true)
        {
            // Accumulates frame time and ticks caltime once per full second, refreshing the label
            // each tick.
            temptime += Time.deltaTime;
            if (temptime >= 1f)
            {
                temptime = 0f;
                caltime--;
                saletimelabel.text = MyMath.longtimeset(caltime);
                // On expiry this repeats the expiry branch of show_saleui: with saleid 0 a fresh
                // 48-hour second offer starts under saleid 2 when curgamelevel is at least 0,
                // otherwise saleid 1 is saved and the banner hides; any other saleid saves 3 and
                // hides it.
                if (caltime <= 0)
                {
                    if (MenuPlayerprefs.instance.saleid == 0)
                    {
                        if (MenuPlayerprefs.instance.curgamelevel >= 0)
                        {
                            MenuPlayerprefs.instance.save_sale(2);
                            NGUITools.SetActive(saleobj, true);
                            showsaletime = true;
                            caltime = saletime;
                        }
                        else
                        {
                            MenuPlayerprefs.instance.save_sale(1);

                            showsaletime = false;
                            NGUITools.SetActive(saleobj, false);
                        }
                    }
                    else
                    {
                        MenuPlayerprefs.instance.save_sale(3);
                        showsaletime = false;
                        NGUITools.SetActive(saleobj, false);
                    }
                }
           }
       }
   }

   /// <summary>
   /// Refreshes the whole screen. personinfo_show runs first because showhint, invoked 0.3 s later,
   /// reads curexpdata; store data and the start plane are read before changePlane, which uses
   /// StartPlane.
   /// </summary>
   public void init_ui_info()
   {
       personinfo_show();
       MenuPlayerprefs.instance.readStoreData();
       MenuPlayerprefs.instance.readstartplane();

       changePlane();
       Invoke("showhint", 0.3f);

       // When menufirst is 1 the animated entry is skipped, the widgets are put straight into
       // their final state and the guide UI opens.
       if (MenuPlayerprefs.instance.menufirst == 1)
       {
           isfirstshow = false;
           setfixedpos();
           MenuUIController.instance.enable_guideui(true);
       }
       else
       {
           if (isfirstshow == true)
           {
               Invoke("showAnima", 0.6f);
               isfirstshow = false;
           }
       }

       show_saleui();


   }
   /// <summary>
   /// Rebuilds the plane dots from the unlocked list and selects the saved start plane. If that
   /// plane is not in the list, CurIndex and the selector keep their earlier values.
   /// </summary>
   public void changePlane()
   {
       CurPlane = MenuPlayerprefs.instance.StartPlane;

       Planelist = MenuPlayerprefs.instance.GetUnlockPlane();

       // Centres the dots, 24 units apart, around x = 0. Odd count 3: bx = -24, dots at -24, 0,
       // 24. Even count 4: bx = -12 - 24 * 1 = -36, dots at -36, -12, 12, 36.
       int bx=0;
       if (Planelist.Count % 2 != 0)
       {
           bx = -24 * (Planelist.Count / 2);
       }
       else
       {
           bx = -12-24 * ((Planelist.Count - 1) / 2);
       }

       // Dots beyond the unlocked count are hidden; planes beyond points.Length get no dot.
       for (int i = 0; i < points.Length; i++)
       {
           if (i < Planelist.Count)
           {
               points[i].transform.localPosition = new Vector3(bx + 24 * i, 40, 0);
               points[i].enabled = true;
               if (CurPlane == Planelist[i])
               {
                   selectpoint.parent = points[i].transform;
                   selectpoint.localPosition = Vector3.zero;
                   CurIndex = i;
               }
           }
           else
           {
               points[i].enabled = false;
           }
       }

       // The prev/next arrows show only when there is more than one plane to cycle through.
       if (Planelist.Count > 1)
       {
           lastsp.enabled = true;
           nextsp.enabled = true;
       }
       else
       {
           lastsp.enabled = false;
           nextsp.enabled = false;
       }

       showplane();
   }

    /// <summary>
    /// Decides whether the sale banner shows, from saleid and the saved start time. For saleid 0 or
    /// 2, elapsed seconds are the DateTime tick difference divided by 10,000,000; caltime is the
    /// 48-hour window minus that, and a clock set back before the start counts as zero elapsed.
    /// </summary>
    public void show_saleui()
    {
        if (MenuPlayerprefs.instance.saleid == 0 || MenuPlayerprefs.instance.saleid == 2)
        {
            // SaleStartTime is a saved tick count held as a string; long.Parse throws if it is not
            // numeric.
            sale_sarttime = long.Parse(MenuPlayerprefs.instance.SaleStartTime);
            // A stored value of 1 triggers save_sale(0); the rest of this pass still uses the
            // parsed value 1.
            if (sale_sarttime == 1)
            {
                MenuPlayerprefs.instance.save_sale(0);
            }

            curtime = System.DateTime.Now.Ticks;
            intersec = (int)((curtime - sale_sarttime) / 10000000);

            if (intersec < 0)
            {
                intersec = 0;
            }

            caltime = saletime - intersec;

            // Example: a start 3600 s ago gives caltime 172800 - 3600 = 169200, so the banner
            // shows with that much left.
            if (caltime > 0)
            {

                NGUITools.SetActive(saleobj, true);
                showsaletime = true;
            }
            else
            {
                if (MenuPlayerprefs.instance.saleid == 0)
                {
                    if (MenuPlayerprefs.instance.curgamelevel >= 0)
                    {
                        MenuPlayerprefs.instance.save_sale(2);
                        NGUITools.SetActive(saleobj, true);
                        showsaletime = true;
                        caltime = saletime;
                    }
                    else
                    {
                        MenuPlayerprefs.instance.save_sale(1);
                        showsaletime = false;
                        NGUITools.SetActive(saleobj, false);
                    }
                }
                else
                {
                    MenuPlayerprefs.instance.save_sale(3);
                    showsaletime = false;
                    NGUITools.SetActive(saleobj, false);
                }
            }
        }
        else if (MenuPlayerprefs.instance.saleid == 1)
        {
            if (MenuPlayerprefs.instance.curgamelevel >= 0)
            {
                MenuPlayerprefs.instance.save_sale(2);
                NGUITools.SetActive(saleobj, true);
                showsaletime = true;
                caltime = saletime;
            }
            else
            {
                showsaletime = false;
                NGUITools.SetActive(saleobj, false);
            }
        }
        else
        {
            showsaletime = false;
            NGUITools.SetActive(saleobj, false);
        }
    }

    /// <summary>
    /// Shows the CurPlane entry of PlaneData and, when a ShowController exists, asks it to show
    /// that plane, then redraws the stars.
    /// </summary>
    public void showplane()
    {
        planelevellabel.text = "" + MenuDataController.instance.PlaneData[CurPlane].level;
        planenamelabel.text = MenuDataController.instance.PlaneData[CurPlane].name;

        if (ShowController.instance != null)
        {
            ShowController.instance.showplane(CurPlane);
        }
		
		show_star ();
    }

	/// <summary>
	/// The star rating is scaled by 10 and truncated: 3.5 gives 35, so three full stars and a half
	/// star in slot 3; 3.0 gives 30 with no half star. Any nonzero tenth shows a half star, so 3.2
	/// does too. Later slots are hidden.
	/// </summary>
	public void show_star()
	{
		int fstarnum = (int)(MenuDataController.instance.PlaneData [CurPlane].star * 10);
		int fullstars = fstarnum / 10;
        bool halfstar = fstarnum % 10 != 0;
		
		
		for (int i = 0; i < forstars.Length; i++) 
		{
			if(i < fullstars)
			{
				forstars[i].spriteName="JS_xing2";
				forstars[i].enabled = true;
			}
			else
			{
                if (i == fullstars && halfstar)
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
	}

    /// <summary>
    /// Plays the entry tweens of the top bar, middle area and bottom bar.
    /// </summary>
    public void showAnima()
    {
        MenuUIController.instance.uplineui.parentanimaPF();
        midareaanima.PlayForward();
        downlineanima.PlayForward();
    }

    /// <summary>
    /// Sets those three parts straight to full alpha and zero offset instead of tweening them.
    /// </summary>
    public void setfixedpos()
    {
        MenuUIController.instance.uplineui.setfixedpos();
        midareawi.alpha = 1;
        downlinetra.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Runs 0.3 s after init_ui_info and does nothing if the player has left the main menu by then.
    /// The more-game, reward and challenge hints are only switched on here, while the daily and
    /// store hints are also switched off.
    /// </summary>
    public void showhint()
    {
        if (MenuBackController.instance.curstate == MenuUIState.mainui)
        {
            if (MenuPlayerprefs.instance.firstshowgame == 0)
            {
                moregamehint.enabled = true;
            }

            if (MenuUIController.instance.rewardui.GetHintinfo())
            {
                rewardhint.enabled = true;
            }

            chahintid = MenuUIController.instance.challengeui.Gethintinfo();
            if (chahintid != -1)
            {
                challengehint.enabled = true;
            }

            if (Platform.GetBonusCount() != -1)
            {
                dailyhint.enabled = true;
            }
            else
            {
                dailyhint.enabled = false;
            }

            if (MenuUIController.instance.garageui.show_hintflag(curexpdata.level))
            {
                storehint.enabled = true;
            }
            else
            {
                storehint.enabled = false;
            }
            // Opens the sale once automatically when popsaleflag is 1 outside the first-menu
            // guide; passing null skips the click sound.
            if (MenuPlayerprefs.instance.popsaleflag == 1 && MenuPlayerprefs.instance.menufirst == 0)
            {
                OnClicksaleBtn(null);
                MenuPlayerprefs.instance.set_popsaleflag();
            }
        }
    }

    public void dis_dailyhint()
    {
        dailyhint.enabled = false;
    }

   /// <summary>
   /// Picks the rank badge sprite named "level.name" from the player's experience data. Levels are
   /// capped at 19 and the cap is written back into curexpdata; levels 15 and up use the larger
   /// 56x48 badge, lower ones 40x44.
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
       }
       else
       {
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
   }

   /// <summary>
   /// Steps back through the unlocked list with wrap-around: with 3 planes and CurIndex 0, (0 - 1 +
   /// 3) % 3 = 2. Ignored during the one-second click lockout or when only one plane is unlocked.
   /// </summary>
   public void OnClicklastBtn(GameObject btn)
   {
       if (clickflag == false)
       {
           if (Planelist.Count != 1)
           {
               clickflag = true;
               MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);
               CurIndex = (CurIndex - 1 + Planelist.Count) % Planelist.Count;

               CurPlane = Planelist[CurIndex];
               selectpoint.parent = points[CurIndex].transform;
               selectpoint.localPosition = Vector3.zero;
               showplane();
           }
       }
   }

   /// <summary>
   /// Same as OnClicklastBtn, going forward: index 2 of 3 gives (2 + 1 + 3) % 3 = 0.
   /// </summary>
   public void OnClicknextBtn(GameObject btn)
   {
       if (clickflag == false)
       {
           if (Planelist.Count != 1)
           {
               clickflag = true;
               MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);
               CurIndex = (CurIndex + 1 + Planelist.Count) % Planelist.Count;
 
               CurPlane = Planelist[CurIndex];
               selectpoint.parent = points[CurIndex].transform;
               selectpoint.localPosition = Vector3.zero;
               showplane();
           }
       }
   }

   public void OnClickrewardBtn(GameObject btn)
   {
       MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
       if (rewardhint.enabled == true)
       {
           rewardhint.enabled = false;
       }
       disable();
       MenuUIController.instance.enable_rewardui(1);
   }

   public void OnClickjunxianBtn(GameObject btn)
   {
       MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
       MenuUIController.instance.enable_junxianui();
   }

   public void OnClickmoregameBtn(GameObject btn)
   {
       if (MenuPlayerprefs.instance.firstshowgame == 0)
       {
           MenuPlayerprefs.instance.Setfirstmoregame();
       }
       if (moregamehint.enabled == true)
       {
           moregamehint.enabled = false;
       }

       Platform.ShowMoreGames();
   }

   /// <summary>
   /// btn is null when called from showhint, which skips the sound. saleid 0 opens the first offer
   /// and 2 the second; other values do nothing.
   /// </summary>
   public void OnClicksaleBtn(GameObject btn)
   {
       if(btn != null)
           MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);

       if (MenuPlayerprefs.instance.saleid == 0)
           MenuUIController.instance.enable_saleui1();
       else if(MenuPlayerprefs.instance.saleid == 2)
           MenuUIController.instance.enable_saleui2();
   }

   /// <summary>
   /// Called after a sale purchase. Id 12 closes the first offer and starts a fresh 48-hour
   /// countdown if curgamelevel is at least 0; id 13 closes the second offer and hides the banner.
   /// Other ids are ignored.
   /// </summary>
   public void sale_buyok(int id)
   {
       switch (id)
       {
           case 12:
               MenuUIController.instance.saleui1.disable();
               if (MenuPlayerprefs.instance.curgamelevel >= 0)
               {
                   NGUITools.SetActive(saleobj, true);
                   showsaletime = true;
                   caltime = saletime;
               }
               else
               {
                   showsaletime = false;
                   NGUITools.SetActive(saleobj, false);
               }
               break;
           case 13:
               MenuUIController.instance.saleui2.disable();
               showsaletime = false;
               NGUITools.SetActive(saleobj, false);
               break;
       }


   }
   /// <summary>
   /// Opens the daily bonus when the server time is positive or exactly -1; any other value,
   /// including 0, shows a network-failure toast.
   /// </summary>
   public void OnClickdailyBtn(GameObject btn)
   {
       if (Platform.GetServerTime() > 0 || Platform.GetServerTime() == -1)
       {
           MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);

           MenuUIController.instance.enable_dailybonusui();
       }
       else
       {
           Platform.ToastLong("Network failure, please check the network!");
       }
   }

   public void OnClickboxbtn(GameObject btn)
   {
       MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
       if (rewardhint.enabled == true)
       {
           rewardhint.enabled = false;
       }
       disable();
       MenuUIController.instance.enable_rewardui(0);
   }

   //插屏角标领钱: ADrewards pays 1 diamond (6 a day) or 100 coins
   public void OnClickadBtn(GameObject btn)
   {
       // enable_adreward is handed to ShowVideo as a callback, not called here.
       ADManager.Instance.ShowVideo(3, MenuUIController.instance.enable_adreward, null);
   }

   public void OnClicksetBtn(GameObject btn)
   {
       MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
       MenuUIController.instance.enable_optionui();
   }

   /// <summary>
   /// A null btn comes from MenuBackController.StoreGoFun and skips the sound; the garage opens on
   /// the plane currently shown.
   /// </summary>
   public void OnClickstoreBtn(GameObject btn)
   {
       if (btn != null)
       {
           MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
       }

       disable();
       MenuUIController.instance.enable_garage(CurPlane);

   }

   public void OnClickbattleBtn(GameObject btn)
   {
       MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
       disable();
       MenuUIController.instance.enable_battleui();
   }

   public void OnClickchallengeBtn(GameObject btn)
   {
       if (btn != null)
       {
           MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
       }

       disable();
       // Passes chahintid as found by the last showhint.
       MenuUIController.instance.enable_challengeui(chahintid);

       if (challengehint.enabled == true)
       {
           challengehint.enabled = false;
       }
   }

   /// <summary>
   /// Caches the GameObject for disable, activates it and refreshes every part of the screen.
   /// </summary>
   public void enable()
   {
       if (uiobj == null)
       {
           uiobj = gameObject;
       }
       NGUITools.SetActive(uiobj, true);

       init_ui_info();
   }

   /// <summary>
   /// Hides the screen, saves the shown plane as the start plane and copies it to GlobalInf and the
   /// global weapon setup, so the next screen sees the current choice. It relies on uiobj having
   /// been set by enable.
   /// </summary>
   public void disable()
   {
       NGUITools.SetActive(uiobj, false);

       MenuPlayerprefs.instance.savestartplane(CurPlane);

       SetGlobalPlaneInfo();
   } 

   public void SetGlobalPlaneInfo()
   {
       GlobalInf.CurPlayerAtt.planeindex = CurPlane;
       MenuDataController.instance.SetGlobalWeapon(CurPlane);
   }
}
