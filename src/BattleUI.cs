/*
 * Shows the battle island map, where island i covers levels 6i to 6i+5 and is drawn as unlocked
 * with stars, reachable but unbought, or locked. Clicking an unlocked island opens its level
 * screen, and a reachable one opens a confirm popup whose buy button spends money to unlock it.
 * The arrow buttons start a timed scroll that Update advances each frame. init_ui_info must run
 * before any click, since it fills levelinfo, cur_level_num and levellockinfo.
 */
using System.Collections.Generic;
using UnityEngine; 
using System;

public class BattleUI : MonoBehaviour{
	
	private GameObject uiobj;
	public UIScrollView scrollview;
	public UIScrollBar scrollbar;
	public UIEventListener lastbtn;
	public UIWidget lastwi;
	public UIEventListener nextbtn;
	public UIWidget nextwi;
	public UILabel allstarlabel;
	
	public List<UIEventListener> islandbtns;
	public List<UITexture> islandflags;
	public List<UIWidget> starwis;
	public List<UILabel> starlabels;
	public List<UIWidget> requirewi;
	public List<UILabel> requirelabel;
	
	public UIWidget confirmwi;
	public Animation confirmani;
	public UIEventListener buybtn;
	public UIEventListener closebtn;
	public UILabel reqlabel;
	public UILabel spendnumlabel;
	
	/// <summary>
	/// Per-island codes: a millions part of 0 means not unlocked, and the lower six digits feed
	/// callevel_star.
	/// </summary>
	private int[] levelinfo;
	private List<levellock> levellockinfo;
	private int cur_level_num;
	private int next_level;
	
	private Color lockcolor = new Color(100f/255f,100f/255f,100f/255f);
	private bool scrollmoveflag;
	private float scrollstep = 0.2f;
	/// <summary>
	/// Scroll position per island, indexed by cur_level_num/6, so cur_level_num must stay below 48.
	/// </summary>
	private float[] initbar = {0,0.04f,0.04f,0.21f,0.446f,0.627f,1f,1f};
	private float starttime, intervaltime, endval, scrollrate;
	private int confirmindex;
	private bool isshowconfirm;
	
	void Start(){
		for (int i = 0; i < islandbtns.Count; i++)
				islandbtns [i].onClick += OnClickisland;
		lastbtn.onClick = OnClicklastBtn;
		nextbtn.onClick = OnClicknextBtn;
		buybtn.onClick = OnClickbuyBtn;
		closebtn.onClick = OnClickcloseBtn;
		Invoke("initscroll",2*Time.deltaTime);
	}

	public void initscroll(){
		scrollbar.value=-1;
		scrollbar.value=initbar[cur_level_num/6];
	}
	
	void Update(){

		// Pressing the view cancels the scroll; otherwise the bar moves scrollrate per second and
		// snaps to endval once intervaltime has passed.
		if(scrollmoveflag){
			if(scrollview.isbepress)
				scrollmoveflag=false;
			else if(Time.time-starttime<intervaltime)
				scrollbar.value+=Time.deltaTime*scrollrate;
			else{
				scrollbar.value=endval;
				scrollmoveflag=false;
			}
		}
		
	}

	public void init_ui_info(){
		MenuPlayerprefs.instance.readAllLevel();
		levelinfo = MenuPlayerprefs.instance.biglevelinfo;
		cur_level_num = MenuPlayerprefs.instance.curgamelevel;
		next_level = MenuPlayerprefs.instance.nextlevel;
		levellockinfo = MenuDataController.instance.levellockinfo;
		for (int i = 0; i < 8; i++)
			changelevel(i);

		scrollbar.value=initbar[cur_level_num/6];
		allstarlabel.text=""+MenuPlayerprefs.instance.GetAllstar();
	}
	
	public void changelevel(int id){
		// Unlocked islands show stars out of 18. Others are reachable once cur_level_num reaches
		// id*6 (island 2 needs 12); reachable and locked islands differ only in flag tint.
		if (levelinfo[id] / 1000000 >= 1) {
			islandflags [id].color = Color.white;
			requirewi [id].alpha = 0;
			starwis [id].alpha = 1;
			starlabels [id].text = "" + callevel_star (levelinfo [id]) + "/18";
		} else if (cur_level_num >= id * 6) {
			islandflags [id].color = Color.white;
			requirewi [id].alpha = 1;
			starwis [id].alpha = 0;
			requirelabel [id].text = "Require "+levellockinfo [id].maxstar;
		} else {
			islandflags [id].color = lockcolor;
			requirewi [id].alpha = 1;
			starwis [id].alpha = 0;
			requirelabel [id].text = "Require "+levellockinfo [id].maxstar;
		}
	}

	public void AutoEnterLevel(){
		// next_level/6 maps the level to its island; only a millions part of exactly 1 enters.
		if (levelinfo [next_level/6] / 1000000 == 1)
						island_click (next_level/6);
	}
	
	public void AutoEnterFexLevel(int levelid){
		if (levelinfo [levelid/6] / 1000000 == 1)
			island_click (levelid/6);
	}
	
	/// <summary>
	/// Sums the digits below the millions place: 1321300 gives 321300, and 3+2+1+3+0+0 = 9.
	/// </summary>
	public int callevel_star(int num){
		int sum=0;
		num=num%1000000;
		if(num<10)
			return num;
		while (num>0){
			sum+=num%10;
			num=num/10;
		}
		return sum;
	}
	
	public void ChangeScroll(){
		if (scrollbar.value < 0.01f) {
						lastwi.alpha = 0;
				} else if (lastwi.alpha != 1)
						lastwi.alpha = 1;
		if(scrollbar.value > 0.99f){
			nextwi.alpha = 0;
		}else if(nextwi.alpha != 1)
			nextwi.alpha = 1;
	}
	
	public void OnClicklastBtn(GameObject btn){
		// Ignored mid-scroll. 0.4 per second for 0.5 s moves exactly scrollstep, and the final
		// snap sets endval; nearer the start the time shrinks in proportion, so from 0.1 it runs
		// 0.25 s and ends at 0.
		if(!scrollmoveflag && scrollbar.value!=0){
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);
			scrollmoveflag = true;
			
			starttime = Time.time;
			intervaltime=0.5f;
			scrollrate = -0.4f;
			
			endval=scrollbar.value-scrollstep;
			if(scrollbar.value<scrollstep){
				intervaltime=scrollbar.value/scrollstep*intervaltime;
				endval=0;
			}
		}
	}
	
	public void OnClicknextBtn(GameObject btn){
			// Same toward 1: from 0.9 the last 0.1 takes 0.25 s and endval is 1.
			if(!scrollmoveflag && scrollbar.value!=1f){
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);
				scrollmoveflag = true;
				
				starttime = Time.time;
				intervaltime=0.5f;
				scrollrate = 0.4f;
			   
				endval=scrollbar.value+scrollstep;
				if(1-scrollbar.value<scrollstep){
					intervaltime=(1-scrollbar.value)/scrollstep*intervaltime;
					endval=1;
				}
			}
	}
	
	public void OnClickisland(GameObject btn){
		for (int i = 0; i < islandbtns.Count; i++) {
						// Buttons are matched by name, btn1 to index 0; a button whose name
						// matches none does nothing.
						if (btn.name.Equals ("btn" + (i + 1))) {
							island_click (i);
							break;
						}
				}
	}
	
	public void island_click(int num){
		// Millions part 0: a reachable island opens the popup and stores confirmindex for
		// OnClickbuyBtn, otherwise the battlelock hint shows. Any other code opens the level
		// screen and hides this UI.
		if (levelinfo [num] / 1000000 == 0) {
			MonoInstance<AudioController>.instance.play(AudioType.UI_pophit);
						if (cur_level_num >= num * 6) {
								confirmindex=num;
								isshowconfirm=true;
								confirmwi.alpha=1;
								confirmani ["PopWinAnimation"].time= 0;
								confirmani ["PopWinAnimation"].speed=1;
								confirmani.Play ();
								MenuBackController.instance.ChangeMenuUIstate(MenuUIState.confirm_unlocklevel);
								reqlabel.text = "Require "+levellockinfo [num].maxstar;
								spendnumlabel.text="spend "+levellockinfo[num].moneybuy;
				} else {
						MenuUIController.instance.enable_hitinfoui (hitinfoid.battlelock);
				}
		} else {
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
						MenuUIController.instance.enable_levelui (num);
						disable ();
				}
	}
	
	public void OnClickbuyBtn(GameObject btn){
		// On success the island is redrawn and the confirm state popped; on failure the charge
		// screen opens. The popup is hidden either way, without the close animation.
		if (MenuPlayerprefs.instance.DecMoney (levellockinfo [confirmindex].moneybuy)) {
			MonoInstance<AudioController>.instance.play(AudioType.UI_BUY);
						// levelinfo is MenuPlayerprefs' own array, so this sets the flag there too.
						MenuPlayerprefs.instance.Setlevelunlock ();
						changelevel (confirmindex);
						MenuBackController.instance.BackMenuUIstate ();
						Platform.flurryEvent_buylevel (confirmindex);
				} else {
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);
						MenuUIController.instance.enable_chargeui (0);
				}
		confirmwi.alpha=0;
	}
	
    public void OnClickcloseBtn(GameObject btn){
		if(isshowconfirm){
			isshowconfirm=false;
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
			// Plays the clip backwards from its end; confirmClose then hides the popup after one
			// clip length.
			confirmani ["PopWinAnimation"].time= confirmani.clip.length;
			confirmani ["PopWinAnimation"].speed=-1;
			confirmani.Play ();
			Invoke ("confirmClose",confirmani.clip.length);
		}
	}
	
	public void confirmClose(){
		// A back press during the close animation runs this at once; the pending call is then
		// dropped, so the state is popped once.
		CancelInvoke ("confirmClose");
		confirmwi.alpha=0;
		MenuBackController.instance.BackMenuUIstate();
	}
	
	 
		public void enable ()
		{
				if (uiobj == null)
						uiobj = gameObject;
				NGUITools.SetActive (uiobj, true);
				init_ui_info ();
		}
	
		public void disable ()
		{
				// uiobj is set only in enable, so disable relies on enable having run.
				NGUITools.SetActive (uiobj, false);
		}
}
