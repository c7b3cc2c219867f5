/*
 * Shows money, diamonds and energy from MenuPlayerprefs, regenerates energy on a 300-second timer,
 * and drives a rewarded-ad button. init_ui_info runs from enable and when focus returns after a
 * loss. It reloads saved data, recovers energy earned since the stored start time, and arms the
 * per-second countdown in Update. refreshinfo either animates label changes over half a second or
 * jumps straight to them, depending on quality. The ad button follows CountDownController
 * callbacks plus a three-second readiness poll once the cooldown ends.
 */
using UnityEngine;
using System;

public class UplineUI : MonoBehaviour
{
    GameObject uiobj;
    public UIEventListener moneybtn;
    public UIEventListener diamondbtn;
    public UIEventListener energybtn;
    public UIEventListener backbtn;
    public UIEventListener homebtn;
    public UIEventListener ADsBtn;
    public UILabel moneylabel;
    public UILabel diamondlabel;
    public UILabel energylabel;
    /// <summary>
    /// Seconds per energy point.
    /// </summary>
    int onetime=300;//按秒计
    long energystarttime;
    /// <summary>
    /// True while energy is below maximum and Update should keep counting down caltime.
    /// </summary>
    bool calenergyflag = false;
    long curtime;
    int intersec;
    /// <summary>
    /// Seconds left until the next energy point.
    /// </summary>
    public int caltime;
    /// <summary>
    /// Frame-time accumulator; each time it passes one second, caltime drops by one.
    /// </summary>
    float temptime;
    public TweenPosition uplineanima;
    public TweenPosition parentanima;

    public UILabel AdLabel;
    public UISprite AdSp;
    public UISprite AdMoneySp;

    public TweenScale AdAnima;

    float curmoney;
    float curdiamond;
    float curenergy;
    float curmaxenergy;

    float endmoney;
    float enddiamond;
    float endenergy;
    float endmaxenergy;

    /// <summary>
    /// While true, Update moves each displayed value toward its end value.
    /// </summary>
    bool numaddflag = false;
    /// <summary>
    /// Per-second rates set by refreshinfo to twice the gap, so each gap closes in about 0.5 s.
    /// </summary>
    float stepmoney;
    float stepdiamond;
    float stepenergy;
    float stepmaxenergy;
    float numtime = 0f;

    /// <summary>
    /// Set on the first focus loss and never cleared, so every later focus regain reruns
    /// init_ui_info.
    /// </summary>
    bool islostfocus = false;
	
	public CountDownController countDownController;
	public UILabel countDownLabel;
	
	/// <summary>
	/// Seconds since the last ad readiness check.
	/// </summary>
	float adRefreshTime;

    bool isCooldownOver;
  

    /// <summary>
    /// Registers RefreshADButton so the countdown controller can pass the remaining seconds on to
    /// ShowAdsBtn.
    /// </summary>
    private void Awake()
    {
			if(countDownController == null)
				Debug.LogError("时间控制器丢失");
				
			countDownController.SetRefreshAction(RefreshADButton);
			
			adRefreshTime = 0;
    }

	private void RefreshADButton(int time)
	{
        ShowAdsBtn(time);
    }

    // Use this for initialization
    void Start() {
        moneybtn.onClick = OnClickmoneyBtn;
        diamondbtn.onClick = OnClickdiamondBtn;
        energybtn.onClick = OnClickenergyBtn;
        backbtn.onClick = OnClickbackBtn;
        homebtn.onClick = OnClickhomeBtn;
        ADsBtn.onClick = OnClickAdsBtn;
    }

    // Update is called once per frame
    void Update() {
        // After the cooldown, readiness is rechecked every 3 s because ad availability can change
        // without a countdown callback.
        if(isCooldownOver)
                {
                    adRefreshTime += Time.deltaTime;
                    if(adRefreshTime >= 3)
                    {
                        if(Platform.IsUnityAdsReady())
                        {
                            //可看
                            AdSp.spriteName = "GY_shiPinGuangGao";
                            AdSp.color = new Color(1,1,1,1);
                            AdSp.collider.enabled = true;
                            AdAnima.enabled = true;
                            
                            AdAnima.PlayForward();
                        }
                        else
                        {
                            //不可看		
                            AdSp.spriteName = "GY_shiPinGuangGao";
                            AdSp.color = new Color(0.4f,0.4f,0.4f,1);
                            AdSp.collider.enabled = false;
                            AdAnima.ResetToBeginning();
                            AdAnima.enabled = false;
                        }
                        adRefreshTime = 0;
                    }
                    
                }
        // Each accumulated second takes one from caltime. At zero, one point is recovered and the
        // timer restarts at 300. If recoverEnergy returns false, the countdown continues and the
        // start time is saved as now, so a later init_ui_info measures from this point.
        if (calenergyflag) {
            temptime += Time.deltaTime;
            // temptime is reset to 0, not reduced by 1, so each second's overshoot is dropped.
            if (temptime >= 1) {
                caltime--;
                if (caltime <= 0) {
                    caltime = onetime;
                    if (MenuPlayerprefs.instance.recoverEnergy(1)) {
                        calenergyflag = false;
                    }
                    else {
                        calenergyflag = true;
                        MenuPlayerprefs.instance.SetEnergyStarttime(DateTime.Now.Ticks.ToString());
                    }
                }
                temptime = 0;
            }
        }

        // After 0.5 s all four values snap to their targets, which corrects any rounding or
        // overshoot from the per-frame steps.
        if (numaddflag)
        {
            numtime += Time.deltaTime;
            // The inequality checks skip values already at their target, but a moving value can
            // pass its target slightly before the snap.
            if (curmoney != endmoney)
            {
                curmoney += stepmoney * Time.deltaTime;
            }
            if (curdiamond != enddiamond)
            {
                curdiamond += stepdiamond * Time.deltaTime;
            }
            if (curenergy != endenergy)
            {
                curenergy += stepenergy * Time.deltaTime;
            }
            if (curmaxenergy != endmaxenergy)
                curmaxenergy += stepmaxenergy * Time.deltaTime;

            if (numtime > 0.5f)
            {
                curmoney = endmoney;
                curdiamond = enddiamond;
                curenergy = endenergy;
                curmaxenergy = endmaxenergy;
                numtime = 0f;
                numaddflag = false;
            }

            show_info();
        }
    }

    public void init_ui_info() {
        MenuPlayerprefs.instance.readBaseData();
        MenuPlayerprefs.instance.readpiece();
        this.infoUpdate();
        // Catch-up: intersec is whole seconds since the saved start, clamped to 0 if the clock
        // went back. Example: 750 s recovers 750/300 = 2 points. If that does not stop the
        // countdown, caltime = 300 − 750 % 300 = 150 and the start is moved to now − 150 s, so the
        // partial interval carries over.
        if (MenuPlayerprefs.instance.allenergy < MenuPlayerprefs.instance.maxenergy) {
            this.calenergyflag = true;
            // EnergyStartTime holds DateTime ticks as a decimal string; long.Parse throws if it is
            // not numeric.
            energystarttime = long.Parse(MenuPlayerprefs.instance.EnergyStartTime);
            curtime = DateTime.Now.Ticks;
            intersec = (int)((curtime - energystarttime) / TimeSpan.TicksPerSecond);
            if (intersec < 0) {
                intersec = 0;
            }
            if (intersec>= onetime) {
                if (MenuPlayerprefs.instance.recoverEnergy(intersec / onetime)) {
                    calenergyflag = false;
                }
                else {
                    this.calenergyflag = true;
                    this.caltime = onetime - intersec % onetime;
                    energystarttime = (DateTime.Now.Ticks / TimeSpan.TicksPerSecond - intersec % onetime) * TimeSpan.TicksPerSecond;
                    MenuPlayerprefs.instance.SetEnergyStarttime(energystarttime.ToString());
                }
            }
            else {
                // Less than one interval has passed, so nothing is recovered; only the remaining
                // time and start time are rebased as above.
                this.calenergyflag = true;
                this.caltime = onetime - intersec % onetime;
                energystarttime = (DateTime.Now.Ticks / TimeSpan.TicksPerSecond - intersec % onetime) * TimeSpan.TicksPerSecond;
                MenuPlayerprefs.instance.SetEnergyStarttime(energystarttime.ToString());
            }
        }
        else {
            this.calenergyflag = false;
        }
    }
    /// <summary>
    /// Below quality 100, the labels always jump to the stored values. At 100 and above, istrue
    /// leaves them for refreshinfo to animate.
    /// </summary>
    public void infoUpdate(bool istrue = false) {
        if (GlobalInf.CurrentQuality < GlobalInf.AppQuality.MediumQuality)
        {
            istrue = false;
        }
        if (!istrue) {
            curmoney = MenuPlayerprefs.instance.allmoney;
            curdiamond = MenuPlayerprefs.instance.alldiamond;
            curenergy = MenuPlayerprefs.instance.allenergy;
            curmaxenergy = MenuPlayerprefs.instance.maxenergy;
            show_info();
            numaddflag = false;
        }

        // In init_ui_info this runs before the catch-up, so the caltime computed there replaces
        // the full 300 s set here.
        if (MenuPlayerprefs.instance.GetEnergyrota() < 1) {
            calenergyflag = true;
            caltime = onetime;
        }
    }

    public void refreshinfo()
    {
        numtime = 0f;
        endmoney = MenuPlayerprefs.instance.allmoney;
        enddiamond = MenuPlayerprefs.instance.alldiamond;
        endenergy = MenuPlayerprefs.instance.allenergy;
        endmaxenergy = MenuPlayerprefs.instance.maxenergy;

        // Example: money going from 100 to 300 gives a rate of 400 per second, reaching 300 after
        // 0.5 s.
        stepmoney = (endmoney - curmoney) * 2;
        stepdiamond = (enddiamond - curdiamond) * 2;
        stepenergy = (endenergy - curenergy) * 2;
        stepmaxenergy = (endmaxenergy - curmaxenergy) * 2;
        // Only quality strictly above MediumQuality animates. At MediumQuality this method snaps,
        // even though infoUpdate(true) at that level leaves the labels for this method.
        if (GlobalInf.CurrentQuality > GlobalInf.AppQuality.MediumQuality)
        {
            numaddflag = true;
        }
        else
        {
            numaddflag = false;
            curmoney = endmoney;
            curdiamond = enddiamond;
            curenergy = endenergy;
            curmaxenergy = endmaxenergy;

            numtime = 0f;
            show_info();
        }
    }

    public void show_info() {
        // Values are truncated to int, and N0 adds digit grouping according to the current
        // culture.
        this.moneylabel.text = string.Format("{0:N0}", (int)curmoney);
        this.diamondlabel.text = string.Format("{0:N0}", (int)curdiamond);
        this.energylabel.text = ((int)curenergy) + "/" + ((int)curmaxenergy);
    }

    public void OnClickmoneyBtn(GameObject btn) {
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);
        MenuUIController.instance.enable_chargeui(0);
    }

    public void OnClickdiamondBtn(GameObject btn) {
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);
        MenuUIController.instance.enable_chargeui(1);
    }

    public void OnClickenergyBtn(GameObject btn) {
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);
        MenuUIController.instance.enable_chargeui(2);
    }

    public void OnClickbackBtn(GameObject btn) {
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
        MenuBackController.instance.BackFun();
    }

    public void OnClickhomeBtn(GameObject btn) {
        MenuBackController.instance.StoreGoFun();
    }

    public void OnClickAdsBtn(GameObject btn) 
    {
        // ShowVideo receives 20 and two callbacks. The first resumes sound, shows a popup,
        // restarts the cooldown and adds 10 diamonds; the second only resumes sound.
        ADManager.Instance.ShowVideo(20, () => 
        {
            
            MonoInstance<AudioController>.instance.resumeSounds();
            MenuUIController.instance.ShowPopUp(2,10,0);
            countDownController.StartUp();
            MenuPlayerprefs.instance.AddDiamond(10);
        },
        () =>
        {
            MonoInstance<AudioController>.instance.resumeSounds();
        });		
    }  

    public void ShowAdsBtn(int currentTime)
    {
        // isCooldownOver is true when the cooldown has finished, which enables the 3 s readiness poll
        // in Update.
        if(currentTime == 0)
        {
            isCooldownOver = true;
        }
        else
        {
            isCooldownOver = false;
        }
        NGUITools.SetActive(AdSp.gameObject,true);
        
        // The button is clickable only when an ad is ready and the countdown is zero. Otherwise it
        // is tinted grey, its collider is disabled and its scale tween is reset.
        if(Platform.IsUnityAdsReady() && currentTime == 0)
        {
            //可看	
            AdSp.spriteName = "GY_shiPinGuangGao";
            AdSp.color = new Color(1,1,1,1);
            AdSp.collider.enabled = true;
            AdAnima.enabled = true;
            AdAnima.PlayForward();
        }
        else
        {
            //不可看		
            AdSp.spriteName = "GY_shiPinGuangGao";
            AdSp.color = new Color(0.4f,0.4f,0.4f,1);
            AdSp.collider.enabled = false;
            AdAnima.ResetToBeginning();
            AdAnima.enabled = false;
            
        }
        
        AdMoneySp.spriteName = "GY_zuanShi_01";
        AdLabel.text = "+10";
			
		if(currentTime == 0)
		{
			NGUITools.SetActive(countDownLabel.gameObject,false);
		}
		else
		{
			NGUITools.SetActive(countDownLabel.gameObject,true);
			// Remaining seconds are shown as mm:ss, e.g. 125 gives 02:05.
			countDownLabel.text = string.Format( "{0:D2}:{1:D2}", currentTime / 60,currentTime % 60);
		}
    }
	
	
    public void AnimaPlayF()
    {
        uplineanima.PlayForward();
    }

    public void AnimaPlayR()
    {
        uplineanima.PlayReverse();
    }

    public void parentanimaPF()
    {
        parentanima.PlayForward();
    }

    public void setfixedpos()
    {
        // Moves the parent straight to its local origin without playing parentanima.
        parentanima.transform.localPosition = Vector3.zero;
    }

    public void enable()
    {
        if (uiobj == null) uiobj = gameObject;
        NGUITools.SetActive(this.uiobj, true);
        init_ui_info();
    }

    public void disable()
    {
        NGUITools.SetActive(this.uiobj, false);
    }

    /// <summary>
    /// Focus events before the first loss do nothing, so only a return from the background reloads
    /// the data.
    /// </summary>
    void OnApplicationFocus(bool isfocus)
    {
        if (isfocus)
        {
            if (islostfocus)
            {
                init_ui_info();
            }
        }
        else
        {
            islostfocus = true;
        }
    }
}
