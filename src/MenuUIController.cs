/*
 * Acts as the menu scene's hub for showing and hiding its screens. Each enable_ method turns on
 * one screen component and, for most screens, records a state with MenuBackController through
 * ChangeMenuUIstate; several disable_ methods pop a state again with BackMenuUIstate. Screens that
 * start unassigned are created on demand by loadui_res from Resources, parented under UIrootParent
 * and left inactive until their enable call. Start shows the loading screen, and initobj then
 * creates and hides the garage background after about 0.8 seconds. firstshow picks the opening
 * screens from the static beginshow and fromResultUI values, and the static instance gives other
 * code access to the first controller that woke.
 */
using UnityEngine;
using System.Collections;

public class MenuUIController : MonoBehaviour {
	
	/// <summary>
	/// Chooses which branch firstshow takes; because it is static it keeps its value across scene
	/// loads, so it can be set before this scene starts.
	/// </summary>
	public static BeginShow beginshow=BeginShow.main;
	
	/// <summary>
	/// When true, firstshow's main branch clears it before requesting a full-screen ad, so the ad
	/// is requested once per time the flag is set.
	/// </summary>
	public static bool fromResultUI;
	
	/// <summary>
	/// Set only by the first controller to wake, and cleared in OnDestroy only if it still points
	/// at that controller, so a second copy neither replaces nor erases it.
	/// </summary>
	public static MenuUIController instance = null;
	
	/// <summary>
	/// Parent for every screen that loadui_res instantiates.
	/// </summary>
	public Transform UIrootParent;
	/// <summary>
	/// May be null; show_planetime and disappear_planetime then do nothing.
	/// </summary>
	public ShowController showui;
	
	//机库UI
	
	public GameObject jikuobj;
	/// <summary>
	/// Assigned together with jikuobj in initobj when the garage is instantiated there.
	/// </summary>
	public JikuCamera jikucam;
	
	public MenuLoad menuload;
	public UplineUI uplineui;
	public GarageUI garageui;
	public BattleUI battleui;
	public LevelUI levelui;
	public StartUI startui;
	public MainUI mainui;
	public ChallengeUI challengeui;
	public RewardUI rewardui;
	public UpgradeUI upgradeui;
	public hitinfoUI hitinfoui;
	public ChargeUI chargeui;
	public ShowPieceUI showpieceui;
	public JunxianUI junxianui;
	public GetPieceUI getpieceui;
	public Chall_infoUI challinfoui;
	public ExitUI exitui;
	public DailyBonusUI dailybonusui;
	public optionUI optionui;
	public CreditsUI creditsui;
	public SaleUI saleui1;
	public SaleUI saleui2;
	public EffectUI effectui;
	public GetRewards getreward;
	public boxinfoUI boxinfoui;
	public ADrewards AdReward;
	public GuideUI guideui;
	
	/// <summary>
	/// Holds only the object most recently instantiated by loadui_res; each load overwrites it.
	/// </summary>
	private GameObject loadobj;
	
	/// <summary>
	/// Only the first controller registers itself, but GlobalInf.SetBegin runs on every Awake,
	/// including a later copy's.
	/// </summary>
	void Awake(){
		if(instance==null){
			instance=this;
		}
		GlobalInf.SetBegin();
	}
	
	void Start(){
		Platform.cancleAllNotification();
		enable_loading();
		// Started by name, so StopCoroutine with the same string could stop it.
		StartCoroutine("initobj");	
	}
	
	/// <summary>
	/// Counts frame time one frame at a time until at least 0.8 seconds have passed, then creates
	/// the garage object only if none was assigned in the scene, and deactivates it until
	/// enable_jiku shows it.
	/// </summary>
	IEnumerator initobj(){
		float timer=0;
		while(timer<0.8f){
			yield return 0;
			timer+=Time.deltaTime;
		}
		if(jikuobj==null){
			jikuobj=Instantiate(Resources.Load("obj/garage"))as GameObject;
			jikucam=jikuobj.GetComponent<JikuCamera>();
		}
		UnityVersionUtil.SetActiveRecursive(jikuobj,false);
	}
	
	/// <summary>
	/// Plays the menu music and builds the opening screens. In both level cases the main screen is
	/// enabled and at once disabled: its state is pushed and popped, but enable_mainui still loads
	/// battleui and garageui, which enable_battleui needs. The challenge and garage cases reuse the
	/// main screen's button handlers with a null sender instead of opening those screens directly.
	/// </summary>
	public void firstshow(){
		MonoInstance<AudioController>.instance.play(AudioType.Menu_BG);
		switch(beginshow){
		case BeginShow.main:
			if(fromResultUI){
				fromResultUI=false;
				ADManager.Instance.ShowFullScreenAd(10,0.5F);
			}
			enable_upline();
			show_planetime();
			enable_mainui();
			break;
			
		case BeginShow.level:
			enable_upline();
			enable_mainui();
			disable_mainui();
			enable_battleui();
			battleui.AutoEnterLevel();
			break;
		
		case BeginShow.level_energy:
			enable_upline();
			enable_mainui();
			disable_mainui();
			enable_battleui();
			// The charge screen opens over the level list with 2, which enable_chargeui forwards
			// unchanged to ChargeUI.enable.
			enable_chargeui(2);
			break;
			
		case BeginShow.challenge:
			enable_upline();
			enable_mainui();
			mainui.OnClickchallengeBtn(null);
			break;
			
		case BeginShow.garage:
			enable_upline();
			enable_mainui();
			mainui.OnClickstoreBtn(null);
			break;
			
		}
	}
	
	//自动进入Ad界面
	public void AutoSaleui(){
		// Goes back to the home screen through MenuBackController first, so the sale button
		// handler runs from the main screen.
		MenuBackController.instance.HomeFun();
		mainui.OnClicksaleBtn(null);
	}
	
	//自动弹出新开启的推广关卡
	//-5 奖励关卡
	//-4 皇家盛宴
	//-3 骑兵突袭
	//-2 防空飞行
	//-1 吕布挑战
	public void AutoFexdui(int levelind){
		// Negative ids open a special screen: -1 to -3 call enable_challengeui with 1 to 3, -4
		// calls it with 0, and -5 opens the reward screen with 0. Other negative values only close
		// screens. Zero and positive ids go through the level list to the start screen for that
		// level. The piece popup is closed first in every case.
		disable_getpieceui();
		if(MenuBackController.instance.curstate==MenuUIState.garageui){
			disable_garage(true);
			show_planetime();
		}else if(MenuBackController.instance.curstate==MenuUIState.upgradeui){
			disable_upgradeui();
			disable_garage(true);
			show_planetime();
		}
		if(levelind<0){
			switch(levelind){
			case -1:
				enable_challengeui(1);
				break;
			case -2:
				enable_challengeui(2);
				break;
			case -3:
				enable_challengeui(3);
				break;
			case -4:
				enable_challengeui(0);
				break;
			case -5:
				enable_rewardui(0);
				break;
			}
		}else{
			// The level list records its state before the start screen does, and battleui selects
			// the level before startui opens with the same id.
			enable_battleui();
			battleui.AutoEnterFexLevel(levelind);
			enable_startui(levelind);
		}
	}
	
	/// <summary>
	/// 开启loading界面
	/// </summary>
	public void enable_loading(){
		menuload.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.loading);
	}
	
	/// <summary>
	/// 显示广告UI界面
	/// </summary>
	public void show_planetime(){
		if(showui!=null){
			showui.enable();
		}
	}
	
	/// <summary>
	/// 隐藏广告UI界面
	/// </summary>
	public void disappear_planetime(){
		if(showui!=null){
			showui.disable();
		}
	}
	
	/// <summary>
	/// 显示广告获取界面
	/// </summary>
	public void enable_effectui(Vector3 start,int type){
		effectui.enable(start,type);
	}
	
	public void enable_saleui1(){
		// Skips both the enable and the state change when sale1 is already current, so repeated
		// calls don't push the same state twice.
		if(MenuBackController.instance.curstate!=MenuUIState.sale1){
			saleui1.enable();
			MenuBackController.instance.ChangeMenuUIstate(MenuUIState.sale1);
		}
	}
	
	//显示获取奖励界面
	public void enable_getreward(int id,bool isone)
	{
		getreward.enable(id,isone);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.getreward);
	}
	//显示获取每日奖励界面
	public void enable_adreward()
	{
		AdReward.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.ADReward);
	}
	
	public void disable_saleui1(){
		// Unlike the charge, upgrade, reward and other screens with a BackMenuUIstate call, this
		// closer leaves MenuBackController's state unchanged; the other sale, credits, option,
		// daily bonus, exit, box info, challenge info, piece and junxian closers do the same.
		saleui1.disable();
	}
	
	public void enable_saleui2(){
		// Same duplicate guard as enable_saleui1, keyed on sale2.
		if(MenuBackController.instance.curstate!=MenuUIState.sale2){
			saleui2.enable();
			MenuBackController.instance.ChangeMenuUIstate(MenuUIState.sale2);
		}
	}
	
	public void disable_saleui2(){
		saleui2.disable();
	}
	
	public void enable_creditsui(){
		creditsui.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.creditsui);
	}
	
	public void disable_creditsui(){
		creditsui.disable();
	}
	
	public void enable_optionui(){
		optionui.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.optionui);
	}
	
	public void disable_optionui(){
		optionui.disable();
	}
	
	public void enable_dailybonusui(){
		dailybonusui.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.bonusui);
	}
	
	public void disable_dailybonusui(){
		dailybonusui.disable();
	}
	
	public void enable_exitui(){
		exitui.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.exitui);
	}
	public void disable_exitui(){
		exitui.disable();
	}
	
	public void enable_guideui(bool isone){
		// Records no state, so MenuBackController's current state stays whatever it was.
		guideui.enable(isone);
	}
	
	//开启装备介绍
	public void enable_boxinfoui(){
		boxinfoui.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.boxinfo);
	}
	//禁用装备介绍
	public void disable_boxinfoui(){
		boxinfoui.disable();
	}
	
	//开启挑战介绍
	public void enable_challinfoui(int id){
		challinfoui.enable(id);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.challinfo);
	}
	//禁用挑战介绍
	public void disable_challinfoui(){
		challinfoui.disable();
	}
	
	//开启装备key获取界面
	public void enable_getpieceui(PieceData pd){
		// Loads the prefab on first use; loadui_res assigns getpieceui, so the enable call below
		// has a target.
		if(getpieceui==null){
			loadui_res(MenuUIState.getpiece);
		}
		getpieceui.enable(pd);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.getpiece);
	}
	//禁用装备key获取界面
	public void disable_getpieceui(){
		getpieceui.disable();
	}
	
	//开启军衔UI
	public void enable_junxianui(){
		junxianui.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.showjunxian);
	}
	//禁用军衔UI
	public void disable_junxianui(){
		junxianui.disable();
	}
	
	//开启装备UI
	public void enable_pieceui(PieceData pd){
		if(showpieceui==null){
			// Same lazy load as enable_getpieceui, assigning showpieceui.
			loadui_res(MenuUIState.showpieceui);
		}
		showpieceui.enable(pd);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.showpieceui);
	}
	//关闭装备UI
	public void disable_pieceui(){
		showpieceui.disable();
	}
	
	
	//开启提示UI
	public void enable_hitinfoui(hitinfoid curid,string str=null){
		// str may be null and is passed on unchanged with the id; no state is recorded.
		hitinfoui.enable(curid,str);
	}
	

	//开启充值UI
	public void enable_chargeui(int num){
		// Hides the platform feature view before the charge screen opens; disable_chargeui does
		// not show it again.
		Platform.HideFeatureView();
		chargeui.enable(num);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.chargeui);
	}
	//关闭充值UI
	public void disable_chargeui(){
		chargeui.disable();
		MenuBackController.instance.BackMenuUIstate();
	}
	
	
	//开启飞机升级UI
	public void enable_upgradeui(int planeindex){
		upgradeui.enable(planeindex);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.upgradeui);
	}
	//关闭飞机升级UI
	public void disable_upgradeui(){
		
		upgradeui.disable();
		MenuBackController.instance.BackMenuUIstate();
	}
	
	
	//开启奖励界面
	public void enable_rewardui(int item=1){
		
		// item defaults to 1 when omitted, while AutoFexdui passes 0.
		rewardui.enable(item);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.rewardui);
	}
	//关闭奖励界面
	public void disable_rewardui(){
		
		rewardui.disable();
		MenuBackController.instance.BackMenuUIstate();
	}
	
	
	
	//开启主界面
	public void enable_mainui(){
		
		mainui.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.mainui);
		// Loaded here because enable_battleui calls battleui.enable without a null check of its
		// own.
		if(battleui==null){
			loadui_res(MenuUIState.battleui);
		}
		// The garage and its upgrade screen are loaded here too: MainUI.showhint reads the garage's
		// hint flags, and the garage guide points at the upgrade screen before it opens.
		if(garageui==null){
			loadui_res(MenuUIState.garageui);
			loadui_res(MenuUIState.upgradeui);
		}
	}
	//关闭主界面
	public void disable_mainui(){
		
		mainui.disable();
		// Pops the state pushed by enable_mainui.
		MenuBackController.instance.BackMenuUIstate();
		
	}
	
	//开启挑战界面
	public void enable_challengeui(int id=0){
		// An id of -1 is treated as 0, the same value AutoFexdui uses for -4.
		if(id==-1){
			id=0;
		}
		// Shows the platform feature view and hides the showui panel; disable_challengeui hides
		// the view again but does not call show_planetime.
		Platform.ShowFeatureView();
		disappear_planetime();
		challengeui.enable(id);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.challengeui);
	}
	//关闭挑战界面
	public void disable_challengeui(){
		Platform.HideFeatureView();
		challengeui.disable();
		MenuBackController.instance.BackMenuUIstate();
	}
	
	
	
	//开启启动界面
	public void enable_startui(int lvnum){
		// The feature view is shown only while GlobalInf.menuuifirst is false; disable_startui
		// does not hide it.
		if(!GlobalInf.menuuifirst){
			Platform.ShowFeatureView();
		}
		startui.enable(lvnum);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.startui);
	}
	//关闭启动界面
	public void disable_startui(){
		startui.disable();
		MenuBackController.instance.BackMenuUIstate();
	}

	
	//开启关卡列表
	public void enable_battleui(){
		// Loads the level detail screen ahead of time, since enable_levelui calls levelui.enable
		// without a null check.
		if(levelui==null){
			loadui_res(MenuUIState.levelui);
		}
		disappear_planetime();
		battleui.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.battleui);
	}
	//关闭关卡列表
	public void disable_battleui(){
		battleui.disable();
		MenuBackController.instance.BackMenuUIstate();
	}

	
	//开启关卡介绍
	public void enable_levelui(int lvnum){
		if(!GlobalInf.menuuifirst){
			Platform.ShowFeatureView();
		}
		levelui.enable(lvnum);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.levelui);
	}
	//关闭关卡介绍
	public void disable_levelui(){
		// Mirrors enable_levelui, hiding the feature view only when menuuifirst is false.
		if(!GlobalInf.menuuifirst){
			Platform.HideFeatureView();
		}
		levelui.disable();
		MenuBackController.instance.BackMenuUIstate();
	}
	
	
	//开启机库背景
	public void enable_jiku(){
		// Relies on jikuobj, which initobj creates about 0.8 seconds after Start unless it was
		// already assigned in the scene.
		UnityVersionUtil.SetActiveRecursive(jikuobj,true);
	}
	public void disable_jiku(){
		UnityVersionUtil.SetActiveRecursive(jikuobj,false);
	}

	
	//开启机库入口UI
	public void enable_garage(int num){
		// The showui panel is hidden while the garage and its background are shown; disable_garage
		// does not restore it, so AutoFexdui calls show_planetime itself after closing the garage.
		disappear_planetime();
		enable_jiku();
		garageui.enable(num);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.garageui);
	}
	//关闭机库入口UI
	public void disable_garage(bool isres){
		// isres is forwarded unchanged to GarageUI.disable, and the background is hidden before
		// the state is popped.
		garageui.disable(isres);
		disable_jiku();
		MenuBackController.instance.BackMenuUIstate();
	}
	
	
	
	//开启全局信息
	public void enable_upline(){
		uplineui.enable();
	}
	//关闭全局信息
	public void disable_upline(){
		uplineui.disable();
	}
	//更新全局信息，当玩家体力补充后调用
	public void updateenergy(){
		uplineui.infoUpdate(false);
		// chargeui is checked because it may be unassigned; the top bar is refreshed in either
		// case.
		if(chargeui!=null){
			chargeui.showenergynum();
		}
	}

	//跳转场景
	public void nextscene(){
		Platform.HideFeatureView();
		// LoadLevel takes effect at the end of the frame, so MidLoading.loadlevel and
		// GlobalInf.gameover, set after the call, are already in place when the next scene's
		// scripts start.
		Application.LoadLevel(2);
		MidLoading.loadlevel=3;
		GlobalInf.gameover=false;
	}
	
	void OnDestroy(){
		if(instance==this){
			instance=null;
		}
	}

   /// <summary>
   /// Each case instantiates one prefab from Resources under UI/menuui, stores its component in the
   /// matching field and deactivates the object. Loading is unconditional, so callers check the
   /// field for null first to avoid a second copy. hitinfoui and states without a case load
   /// nothing.
   /// </summary>
   public  void loadui_res(MenuUIState needstate){
		switch(needstate){
		case MenuUIState.garageui:
			Debug.Log("garageui load......");
			loadobj=Instantiate(Resources.Load("UI/menuui/garageUI"))as GameObject;
			// Setting transform.parent keeps the world transform, so local position and scale are
			// reset afterwards to align the screen with the UI root.
			loadobj.transform.parent=UIrootParent;
			loadobj.transform.localPosition=Vector3.zero;
			loadobj.transform.localScale=new Vector3(1,1,1);
			garageui=loadobj.GetComponent<GarageUI>();
			// Left inactive so the screen stays hidden until its enable_ method runs.
			UnityVersionUtil.SetActiveRecursive(loadobj,false);
			break;
		
		case MenuUIState.battleui:
			loadobj=Instantiate(Resources.Load("UI/menuui/BattleUI"))as GameObject;
			loadobj.transform.parent=UIrootParent;
			loadobj.transform.localPosition=Vector3.zero;
			loadobj.transform.localScale=new Vector3(1,1,1);
			battleui=loadobj.GetComponent<BattleUI>();
			UnityVersionUtil.SetActiveRecursive(loadobj,false);
			break;
			
		case MenuUIState.levelui:
			loadobj=Instantiate(Resources.Load("UI/menuui/LevelUI"))as GameObject;
			loadobj.transform.parent=UIrootParent;
			loadobj.transform.localPosition=Vector3.zero;
			loadobj.transform.localScale=new Vector3(1,1,1);
			levelui=loadobj.GetComponent<LevelUI>();
			UnityVersionUtil.SetActiveRecursive(loadobj,false);
			break;
			
		case MenuUIState.startui:
			Debug.Log("startui load......");
			loadobj=Instantiate(Resources.Load("UI/menuui/StartUI"))as GameObject;
			loadobj.transform.parent=UIrootParent;
			loadobj.transform.localPosition=Vector3.zero;
			loadobj.transform.localScale=new Vector3(1,1,1);
			startui=loadobj.GetComponent<StartUI>();
			UnityVersionUtil.SetActiveRecursive(loadobj,false);
			break;
			
		case MenuUIState.challengeui:
			Debug.Log("challengeui load......");
			loadobj=Instantiate(Resources.Load("UI/menuui/challengeUI"))as GameObject;
			loadobj.transform.parent=UIrootParent;
			loadobj.transform.localPosition=Vector3.zero;
			loadobj.transform.localScale=new Vector3(1,1,1);
			challengeui=loadobj.GetComponent<ChallengeUI>();
			UnityVersionUtil.SetActiveRecursive(loadobj,false);
			break;
			
		case MenuUIState.rewardui:
			Debug.Log("garageui load......");
			loadobj=Instantiate(Resources.Load("UI/menuui/rewardUI"))as GameObject;
			loadobj.transform.parent=UIrootParent;
			loadobj.transform.localPosition=Vector3.zero;
			loadobj.transform.localScale=new Vector3(1,1,1);
			rewardui=loadobj.GetComponent<RewardUI>();
			UnityVersionUtil.SetActiveRecursive(loadobj,false);
			break;
			
		case MenuUIState.upgradeui:
			Debug.Log("upgradeui load......");
			loadobj=Instantiate(Resources.Load("UI/menuui/upgradeUI"))as GameObject;
			loadobj.transform.parent=UIrootParent;
			loadobj.transform.localPosition=Vector3.zero;
			loadobj.transform.localScale=new Vector3(1,1,1);
			upgradeui=loadobj.GetComponent<UpgradeUI>();
			UnityVersionUtil.SetActiveRecursive(loadobj,false);
			break;
			
		case MenuUIState.hitinfoui:
			break;
			
		case MenuUIState.chargeui:
			Debug.Log("chargeui load......");
			loadobj=Instantiate(Resources.Load("UI/menuui/ChargeUI"))as GameObject;
			loadobj.transform.parent=UIrootParent;
			loadobj.transform.localPosition=Vector3.zero;
			loadobj.transform.localScale=new Vector3(1,1,1);
			chargeui=loadobj.GetComponent<ChargeUI>();
			UnityVersionUtil.SetActiveRecursive(loadobj,false);
			break;
			
		case MenuUIState.showpieceui:
			Debug.Log("showpieceui load......");
			loadobj=Instantiate(Resources.Load("UI/menuui/PieceUI"))as GameObject;
			loadobj.transform.parent=UIrootParent;
			loadobj.transform.localPosition=Vector3.zero;
			loadobj.transform.localScale=new Vector3(1,1,1);
			showpieceui=loadobj.GetComponent<ShowPieceUI>();
			UnityVersionUtil.SetActiveRecursive(loadobj,false);
			break;
		
		case MenuUIState.showjunxian:
			Debug.Log("showjunxian load......");
			loadobj=Instantiate(Resources.Load("UI/menuui/JunxianUI"))as GameObject;
			loadobj.transform.parent=UIrootParent;
			loadobj.transform.localPosition=Vector3.zero;
			loadobj.transform.localScale=new Vector3(1,1,1);
			junxianui=loadobj.GetComponent<JunxianUI>();
			UnityVersionUtil.SetActiveRecursive(loadobj,false);
			break;
		
		case MenuUIState.getpiece:
			Debug.Log("getpiece load......");
			loadobj=Instantiate(Resources.Load("UI/menuui/GetPieceUI"))as GameObject;
			loadobj.transform.parent=UIrootParent;
			loadobj.transform.localPosition=Vector3.zero;
			loadobj.transform.localScale=new Vector3(1,1,1);
			getpieceui=loadobj.GetComponent<GetPieceUI>();
			UnityVersionUtil.SetActiveRecursive(loadobj,false);
			break;
		
		case MenuUIState.challinfo:
			Debug.Log("challinfo load......");
			loadobj=Instantiate(Resources.Load("UI/menuui/chall_infoUI"))as GameObject;
			loadobj.transform.parent=UIrootParent;
			loadobj.transform.localPosition=Vector3.zero;
			loadobj.transform.localScale=new Vector3(1,1,1);
			challinfoui=loadobj.GetComponent<Chall_infoUI>();
			UnityVersionUtil.SetActiveRecursive(loadobj,false);
			break;
	
		}
	}
	
	/// <summary>
	/// Not loaded by loadui_res, so it must be assigned before ShowPopUp is called.
	/// </summary>
	public PopupPanel popUp;
	public void ShowPopUp(int type,int count1,int count2){
		popUp.Show(type,count1,count2);
	}
}
