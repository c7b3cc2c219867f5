/*
 * Runs the box screen: diamonds or a rewarded video add boxes to the stored count, and opening
 * rolls rewards for every held box at once. Box_data's first three entries are fixed rewards
 * (diamonds, money, energy) and later ones are pieces; initcalinfo drops owned pieces and sums the
 * weights, so it must run before opening. openallfun fills getfixnum and piecelist, saveGetreward
 * stores them and clears the count, and ShowReward lays them out for openboxui.
 * CountDownController calls RefreshVideoButton with the seconds left to gate the video button.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BoxUI : MonoBehaviour {
	public OpenBoxUI openbox_fun;
	public UIEventListener buyonebtn;
	public UIEventListener buyfivebtn;
	public UIEventListener buytenbtn;
	public UIEventListener openallbtn;
	public UIEventListener helpbtn;
	public UILabel shownumlabel;
	public UISprite adSprite;
	public UILabel countDownLabel;
	
	private int curboxnum;
	private int allopennum;
	public List<BoxData> Box_data;
	
	public int[] pieceflag;

	public OpenBoxUI openboxui;
	public UIWidget[] fixitem;
	public UILabel[] fixlabel;
	public UIWidget[] pieceitemwi;
	public Piece_item[] pieceitem;
	public TweenPosition[] itemanimas;
	public UISprite boxbg;

	/// <summary>
	/// Sum of gailv over entries still in play; fixedodds covers the first three, so the piece
	/// weight is allodds - fixedodds.
	/// </summary>
	private int allodds;
	private int fixedodds;
	private int oddsran;
	/// <summary>
	/// Diamond cost and boxes gained per buy button: 10 for 1, 45 for 5, 85 for 10.
	/// </summary>
	private int[] spendnum={10, 45, 85};
	private int[] getboxnum={1, 5, 10};
	private int[] getfixnum=new int[3];
	private List<BoxData> piecelist=new List<BoxData>();

	public UIEventListener videoBtn;
	public CountDownController countDownController;
	void Awake ()
	{
		countDownController.SetRefreshAction (RefreshVideoButton);
	}

	// Use this for initialization
	void Start () {
		buyonebtn.onClick = buyonefun;
		buyfivebtn.onClick = buyfivefun;
		buytenbtn.onClick = buytenfun;
		openallbtn.onClick = openallfun;
		helpbtn.onClick = helpfun;
		videoBtn.onClick = OnClickVideoBtn;
	}

	void OnClickVideoBtn(GameObject btn)
	{
		// A finished video grants one box as buyonefun does and restarts the cooldown; both
		// outcomes resume sounds.
		ADManager.Instance.ShowVideo (21,delegate {
			MonoInstance<AudioController>.instance.resumeSounds();
			curboxnum+=getboxnum[0];
			MenuPlayerprefs.instance.savebox(getboxnum[0]);
			if(GlobalInf.CurrentQuality < GlobalInf.AppQuality.LowQuality)
				shownumlabel.text=""+curboxnum;
			MenuUIController.instance.enable_effectui(buyonebtn.transform.position,3);	
			
			
			countDownController.StartUp ();
			
		},delegate {
			MonoInstance<AudioController>.instance.resumeSounds();
		}
		);
	}

	void RefreshVideoButton (int currentTime)
	{
		// Clickable only when an ad is ready and the countdown is 0; otherwise greyed with the
		// collider off.
		if (Platform.IsUnityAdsReady () && currentTime == 0) {
			adSprite.color = new Color (1, 1, 1, 1);
			adSprite.collider.enabled = true;
		} else {
			adSprite.color = new Color (0.4f, 0.4f, 0.4f, 1);
			adSprite.collider.enabled = false;
		}

		if (currentTime == 0) {
			NGUITools.SetActive (countDownLabel.gameObject, false);
		} else {
			NGUITools.SetActive (countDownLabel.gameObject, true);
			// MM:SS, e.g. 125 seconds gives 02:05.
			countDownLabel.text =string.Format ("{0:D2}:{1:D2}", currentTime / 60, currentTime % 60);
		}
	}
	
	public void enable()
	{
		MenuPlayerprefs.instance.readbox ();
		curboxnum = MenuPlayerprefs.instance.haveboxnum;
		allopennum = MenuPlayerprefs.instance.allopenboxnum;
		shownumlabel.text="" + curboxnum;
		initcalinfo ();
		openboxui.SetFalseObj ();
	}
	
	public void buyonefun(GameObject btn){
		// DecDiamond reports whether the spend succeeded; on failure the charge screen opens and
		// no box is added.
		if (MenuPlayerprefs.instance.DecDiamond (spendnum[0])) {
			MonoInstance<AudioController>.instance.play(AudioType.UI_BUY);
						curboxnum+=getboxnum[0];
						MenuPlayerprefs.instance.savebox (getboxnum[0]);
						// The count label is only refreshed here at the best quality level; lower
						// qualities leave it stale until refreshbox.
						if (GlobalInf.CurrentQuality < GlobalInf.AppQuality.LowQuality)
								shownumlabel.text = "" + curboxnum;
						MenuUIController.instance.enable_effectui (buyonebtn.transform.position, 3);
						Platform.flurryEvent_box(1);
				} else {
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);
						MenuUIController.instance.enable_chargeui (1);
				}
	}
	public void buyfivefun(GameObject btn){
		if (MenuPlayerprefs.instance.DecDiamond (spendnum[1])) {
			MonoInstance<AudioController>.instance.play(AudioType.UI_BUY);
						curboxnum+=getboxnum[1];
						MenuPlayerprefs.instance.savebox (getboxnum[1]);
						if (GlobalInf.CurrentQuality < GlobalInf.AppQuality.LowQuality)
								shownumlabel.text = "" + curboxnum;
						MenuUIController.instance.enable_effectui (buyfivebtn.transform.position, 3);
						Platform.flurryEvent_box(5);
				} else {
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);
						MenuUIController.instance.enable_chargeui (1);
				}
	}
	public void buytenfun(GameObject btn){
		if (MenuPlayerprefs.instance.DecDiamond (spendnum[2])) {
			MonoInstance<AudioController>.instance.play(AudioType.UI_BUY);
						curboxnum+=getboxnum[2];
						MenuPlayerprefs.instance.savebox (getboxnum[2]);
						if (GlobalInf.CurrentQuality < GlobalInf.AppQuality.LowQuality)
								shownumlabel.text = "" + curboxnum;
						MenuUIController.instance.enable_effectui (buytenbtn.transform.position, 3);
						Platform.flurryEvent_box(10);
				} else {
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);
						MenuUIController.instance.enable_chargeui (1);
				}
	}
	public void refreshbox(){
		shownumlabel.text="" + curboxnum;
	}
	
	public void initcalinfo(){
			Box_data=MenuDataController.instance.Getboxdata();
			pieceflag=MenuPlayerprefs.instance.pieceflag;
			// Pieces start at index 3 and match pieceflag[i-3]; an owned piece (flag 1) gets id -1
			// in the BoxData object itself and is left out of both sums.
			for(int i=3;i<Box_data.Count;i++){
					if(pieceflag[i-3]==1)
					   Box_data[i].id=-1;
				}
			allodds=0;
			fixedodds=0;
			// Example: fixed weights 50, 30, 20 and open pieces of 10 and 5 give fixedodds 100 and
			// allodds 115.
			for(int i=0;i<Box_data.Count;i++){
				if(Box_data[i].id!=-1){
					allodds+=Box_data[i].gailv;
					if(i<3)
						fixedodds+=Box_data[i].gailv;
					}
				}
		}
	
	public void openallfun(GameObject btn){
		for(int i=0;i<3;i++)
			getfixnum[i]=0;
		piecelist.Clear();
		if (curboxnum <= 0) {
						MonoInstance<AudioController>.instance.play(AudioType.UI_pophit);
						MenuUIController.instance.enable_hitinfoui (hitinfoid.boxnull);
				} else {
						// Each box raises allopennum, the lifetime count read in enable and used
						// below for the guaranteed piece.
						for (int i=0; i<curboxnum; i++) {
							//main bonus show out
								allopennum++;
								// Half the boxes give one fixed reward and half give two: the
								// drawn one and the next, wrapping from 2 to 0.
								if(UnityEngine.Random.Range(0,10)<5){
									// Weighted pick: subtract weights until the roll goes
									// negative; a roll of 60 against 50, 30, 20 leaves 10 then -20
									// and picks index 1. maxnum+1 makes maxnum reachable, as
									// integer Random.Range excludes its top.
									oddsran=UnityEngine.Random.Range(0,fixedodds);
									for(int k=0;k<3;k++){
										oddsran-=Box_data[k].gailv;
										if(oddsran<0){
											getfixnum[k]+=UnityEngine.Random.Range(Box_data[k].minnum,Box_data[k].maxnum+1);
											break;
										}
									}
								}
								else{ 
									oddsran=UnityEngine.Random.Range(0,fixedodds);
									for(int k=0;k<3;k++){
										oddsran-=Box_data[k].gailv;
										if(oddsran<0){
											getfixnum[k]+=UnityEngine.Random.Range(Box_data[k].minnum,Box_data[k].maxnum+1);
											k=(k+1)%3;
											getfixnum[k]+=UnityEngine.Random.Range(Box_data[k].minnum,Box_data[k].maxnum+1);
											break;
										}
									}
								}
							//piece show out
							if(allodds==fixedodds)
								continue;
							// Every tenth box (count remainder 9) surely gets a piece drawn from
							// piece weights only; others roll over allodds and get a piece only
							// past fixedodds, so 108 of 115 leaves 8, minus 10 picks the first
							// piece. A piece can be drawn twice in one run.
							if(allopennum%10==9){
								oddsran= UnityEngine.Random.Range(0,allodds-fixedodds);
								for(int k=3;k<Box_data.Count;k++){
									if(Box_data[k].id!=-1){
										oddsran-=Box_data[k].gailv;
										if(oddsran<0){
											piecelist.Add(Box_data[k]);
											break;
										}
									}
								}
							}else{
								oddsran= UnityEngine.Random.Range(0,allodds);
								if(oddsran>=fixedodds){
										oddsran -= fixedodds;
										for(int k=3;k<Box_data.Count;k++){
											if(Box_data[k].id!=-1){
												oddsran-=Box_data[k].gailv;
												if(oddsran<0){
													piecelist.Add(Box_data[k]);
													break;
												}
											}
										}
									}
								 }
					}
						saveGetreward ();
						ShowReward ();
						openboxui.enable ();
				}
	}
	
	public void saveGetreward(){
		// Index 0 adds diamonds, 1 money, 2 energy; zero amounts are skipped.
		if (getfixnum[0] > 0)
						MenuPlayerprefs.instance.AddDiamond (getfixnum[0],false);
		if (getfixnum[1] > 0)
						MenuPlayerprefs.instance.AddMoney (getfixnum[1],false);
		if (getfixnum[2] > 0)
						MenuPlayerprefs.instance.AddEnergy (getfixnum[2],false);
		PieceData pdata=new PieceData();
		for(int i=0;i<piecelist.Count;i++){
			    pdata=MenuDataController.instance.Getpiece(piecelist[i].id);
				MenuPlayerprefs.instance.addpiece(pdata.id,1);
				}
		// Uses curboxnum for the box removal and for saveitemachi before it is zeroed, so the
		// reset must stay after these calls.
		MenuPlayerprefs.instance.savebox(-curboxnum);
		MenuPlayerprefs.instance.saveitemachi(9, curboxnum);
		curboxnum = 0;
		shownumlabel.text = "0";
		//task event
		MenuPlayerprefs.instance.savedailytask (4);
	}
		 
	public void ShowReward(){
		openbox_fun.clearlist();
		int showi = 0;
		// Shown items fill slots left to right at x = -200 + 70*showi, skipping zero rewards; each
		// starts at alpha 0.
		if (getfixnum[0] > 0) {
						fixitem [0].alpha = 0;
						fixlabel [0].text = "" + getfixnum [0];
						fixitem [0].transform.localPosition = new Vector3 (-200 + 70 * showi, 34, 0);
						itemanimas [0].to = new Vector3 (-200 + 70 * showi, 34, 0);
						showi++;
						openbox_fun.Additem (0);
				} else {
						fixitem [0].alpha = 0;
				}

		if (getfixnum[1] > 0) {
						fixitem [1].alpha = 0;
						fixlabel [1].text = "" + getfixnum [1];
						fixitem [1].transform.localPosition = new Vector3 (-200 + 70 * showi, 34, 0);
						itemanimas [1].to = new Vector3 (-200 + 70 * showi, 34, 0);
						showi++;
						openbox_fun.Additem (1);
				} else {
						fixitem [1].alpha = 0;
				}
		
		if (getfixnum[2] > 0) {
						fixitem [2].alpha = 0;
						fixlabel [2].text = "" + getfixnum [2];
						fixitem [2].transform.localPosition = new Vector3 (-200 + 70 * showi, 34, 0);
						itemanimas [2].to = new Vector3 (-200 + 70 * showi, 34, 0);
						showi++;
						openbox_fun.Additem (2);
				} else {
						fixitem [2].alpha = 0;
				}
		int checknum = 0;
		// Drawn ids are matched to piecedata[i].templateid, so a piece drawn twice takes one slot
		// with count 2; piece i uses animation i+3, after the three fixed ones.
		for(int i=0;i<pieceitem.Length;i++){
			checknum = 0;
			for(int j=0;j<piecelist.Count;j++){
				if(MenuDataController.instance.piecedata[i].templateid==piecelist[j].id)
					checknum++;
				}
			if(checknum>0){
				pieceitem[i].enable(MenuDataController.instance.piecedata[i], checknum);

				// Slots 0-6 form the top row at y 34; later slots start a second row at y -34, so
				// slot 7 sits at x -200.
				if(showi<7){
					pieceitem[i].transform.localPosition=new Vector3(-200+70*showi,34,0);
					itemanimas[i+3].to=new Vector3(-200+70*showi,34,0);
					openbox_fun.Additem(i+3);
				}else{
					pieceitem[i].transform.localPosition=new Vector3(-200+70*(showi-7),-34,0);
					itemanimas[i+3].to=new Vector3(-200+70*(showi-7),-34,0);
					openbox_fun.Additem(i+3);
				}
					showi++;
					pieceitemwi[i].alpha=0;
				}else{
					pieceitemwi[i].alpha=0;
					}
			}
		// More than seven slots means two rows, so the background doubles to 144.
		if(showi>7){
			boxbg.SetDimensions(boxbg.width,144);
			boxbg.transform.localPosition=Vector3.zero;
		}else{
			boxbg.SetDimensions(boxbg.width,72);
			boxbg.transform.localPosition=new Vector3(0f,34,0f);
		}
	}
	
	public void helpfun(GameObject btn){
		MenuUIController.instance.enable_boxinfoui ();
	}
}
