/*
 * Tabbed upgrade panel whose five buttons are wired in Start to change_item indices 0 to 4.
 * enable(planeindex) shows the panel and runs init_ui_info. That enables every WeaponItem for the
 * plane, greys the tabs beyond the plane's weapons count, and opens tab 0. change_item shows only
 * the selected tab's marker and content and resets its scroll. Because curitemnum ignores repeat
 * selections, disable resets it to -1 so the next enable really reopens tab 0.
 */
using UnityEngine;


public class UpgradeUI : MonoBehaviour {
	
	GameObject uiobj;
	
	public UIEventListener armourbtn;
	public UIEventListener machinebtn;
    public UIEventListener multiplemissilebtn;
	public UIEventListener longmissilebtn;
    public UIEventListener missilelurebtn;
	
	/// <summary>
	/// -1 means no tab is selected, so the first change_item call always applies.
	/// </summary>
	int curitemnum = -1;
	public UISprite[] btnitemflag;
	public UISprite[] btnsprite;
	
	public GameObject[] itemobj;
	public WeaponItem[] weaponitem;
	
	int CurPlane;

    public UILabel[] weaponname;
	// Use this for initialization
	
    void Start() {
        armourbtn.onClick = clickarmour;
        machinebtn.onClick = clickmachine;
        multiplemissilebtn.onClick = clickmultiple;
		longmissilebtn.onClick = clicklong;
        missilelurebtn.onClick = clickmissilelure;
    }
	
	public void init_ui_info(int planeindex) {
        for (int i = 0; i < weaponitem.Length; i++)
        {
            weaponitem[i].enable(planeindex);
            // Tab i is styled as available when i+1 ≤ weapons. With weapons = 3, tabs 0 to 2 are
            // white and tabs 3 and 4 grey, though greyed tabs keep their click handlers.
            if (i + 1 <= MenuDataController.instance.PlaneData[planeindex].weapons)
            {
                btnsprite[i].spriteName = "QH_biaoQianWeiXuanZhong";
                weaponname[i].color = Color.white;
            }
            else
            {
                btnsprite[i].spriteName = "QH_biaoQianWeiXuanZhongHui";
                weaponname[i].color = Color.gray;
            }

        }

        change_item(0);
    }
	
    public void clickarmour(GameObject btn) {
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
        change_item(0);
    }

    public void clickmachine(GameObject btn) {
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
        change_item(1);
    }
	public void clickmultiple(GameObject btn) {
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		
        change_item(2);
    }
    public void clicklong(GameObject btn) {
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		
        change_item(3);
    }
    public void clickmissilelure(GameObject btn) {
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		
        change_item(4);
    }
	
    public void change_item(int itemnum) {
        if (curitemnum != itemnum) {
            curitemnum = itemnum;
            // Loops over btnitemflag's length, so itemobj needs at least that many entries, and
            // weaponitem must have an entry at itemnum.
            for (int i = 0; i < btnitemflag.Length; i++) {
                if (i == itemnum) {
                    btnitemflag[i].enabled = true;
                    NGUITools.SetActive(itemobj[i],true);
                }
                else {
                    btnitemflag[i].enabled = false;
                    NGUITools.SetActive(this.itemobj[i],false);
                }
            }
            weaponitem[itemnum].resetScroll();
        }
    }
    public void enable(int planeindex)
    {
        // uiobj is cached here on first use; disable uses this cached reference.
        if (this.uiobj == null) this.uiobj = this.gameObject;
        NGUITools.SetActive(this.uiobj,true);
		CurPlane=planeindex;
        init_ui_info(CurPlane);
    }
    public void disable() {
        curitemnum = -1;
        NGUITools.SetActive(this.uiobj,false);
    }
	
}
