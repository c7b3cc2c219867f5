/*
 * Runs a click-through tutorial over the menu screens. enable starts either the four-step
 * first-run sequence (nextstep with showhighlight) or the two-step equipment sequence (nextstep_1
 * with showhighlight_1). Each step lifts one menu widget under panelparent, places the finger
 * marker and hooks the step method to that widget's click. The click puts the widget back under
 * its saved parent and advances curstepindex. Both sequences share curstepindex, curshow,
 * oldparent and isshow, and both end in disable, which clears GlobalInf.menuuifirst and saves the
 * menu state.
 */
using UnityEngine;
/// <summary>
/// 初始引导界面使用的脚本
/// </summary>
public class GuideUI : MonoBehaviour 
{
	//当前使用的窗口
	public UIPanel curpanel = null;
	//引导手指
	public Transform fingerflag = null;
	//各窗口父节点
	public Transform panelparent = null;
	//当前需要显示的物体
	public Transform curshow = null;
	//当前需要显示的物体的父节点
	public Transform oldparent = null;
	//引导步骤
	public int curstepindex = 0;
	//是否显示
	private bool isshow = false;
	//ui部分
	private GameObject uiobj = null;
	
	//提示内容部分
	public UIWidget hintinfowi = null;
	public UILabel hintlabel = null;
	public UIEventListener bgbtn = null;
	
	//可用
	public void enable(bool isfirst)
	{
		if (uiobj == null)
		{
			uiobj = this.gameObject;
		}
		GlobalInf.menuuifirst = true;
		NGUITools.SetActive(uiobj, true);
		if (isfirst)
		{
			// Called with null while isshow is still false, so no widget is restored and
			// curstepindex is not advanced; the switch then shows whatever step curstepindex
			// already holds, which is 0 on a fresh component.
			nextstep(null);
		}
		else
		{
			nextstep_1(null);
		}
	}
	
	//显示高亮的ui节点
	public void showhighlight(UIEventListener showevent, Transform showtra)
	{
		// This subscription pairs with the removal in nextstep, which receives the clicked
		// GameObject and looks its listener up again.
		showevent.onClick += nextstep;
		
		this.curshow = showtra;
		this.oldparent = showtra.parent;
		this.curshow.parent = panelparent;
		this.isshow = true;
		this.fingerflag.parent = curshow;
		// Finger offsets and rotation are in the highlighted widget's local space, because the
		// finger was just parented to it; step 0 also shows the hint box, and step 1 hides it by
		// setting alpha to 0.
		switch (curstepindex)
		{
		case 0:
			fingerflag.localPosition = new Vector3(32f,2.8f,0);
			fingerflag.localRotation = Quaternion.Euler(new Vector3(0,0,94f));
			hintinfowi.alpha = 1f;
			hintlabel.text = "Welcome to Sky Fighters! Let's learn to fight first!";
			hintinfowi.transform.localPosition = new Vector3(0,140f,0);
			break;
		case 1:
			fingerflag.localPosition = Vector3.zero;
			fingerflag.localRotation = Quaternion.Euler(Vector3.zero);
			hintinfowi.alpha = 0.0f;
			break;
		case 2:
			fingerflag.localPosition = new Vector3(-7f,-50f,0);
			fingerflag.localRotation = Quaternion.Euler(Vector3.zero);
			break;
		case 3:
			fingerflag.localPosition = new Vector3(0f,-30f,0);
			fingerflag.localRotation = Quaternion.Euler(Vector3.zero);
			break;
		}
		
		// The widget is turned off and on right after the reparent, so its NGUI widgets are
		// re-enabled under panelparent.
		NGUITools.SetActive(curshow.gameObject, false);
		NGUITools.SetActive(curshow.gameObject, true);
	}
	
	//进入下一阶段
	public void nextstep(GameObject btn)
	{
		// The clicked button's handler is removed, so a later click on it no longer advances the guide.
		if (btn != null)
		{
			UIEventListener.Get(btn).onClick -= nextstep;
		}
		if (isshow)
		{
			curshow.parent = oldparent;
			NGUITools.SetActive(curshow.gameObject, false);
			NGUITools.SetActive(curshow.gameObject, true);
			// The step advances only when something was shown, so the initial null call cannot
			// skip step 0.
			curstepindex += 1;
		}
		switch(curstepindex)
		{
		case 0:
			showhighlight(MenuUIController.instance.mainui.battlebtn, MenuUIController.instance.mainui.battlebtn.transform);
			Platform.flurryEvent_guide_first(0);
			break;
		case 1:
			showhighlight(MenuUIController.instance.battleui.islandbtns[0], MenuUIController.instance.battleui.islandflags[0].transform);
			Platform.flurryEvent_guide_first(1);
			break;
		case 2:
			showhighlight(MenuUIController.instance.levelui.levelitems[0].levelbtn, MenuUIController.instance.levelui.levelitems[0].levelbtn.transform);
			Platform.flurryEvent_guide_first(2);
			break;	
		case 3:
			showhighlight(MenuUIController.instance.startui.startbtn, MenuUIController.instance.startui.startbtn.transform);
			Platform.flurryEvent_guide_first(3);
			break;
		}
		// This is checked after the switch: on the click that finishes step 3 the index becomes 4,
		// no case matches, and the guide closes and reports 4.
		if (curstepindex == 4)
		{	
			disable();
			Platform.flurryEvent_guide_first(4);
		}
	}
	
	//显示高亮的ui节点
	public void showhighlight_1(UIEventListener showevent, Transform showtra)
	{
		showevent.onClick += nextstep_1;
		
		this.curshow = showtra;
		this.oldparent = showtra.parent;
		this.curshow.parent = panelparent;
		this.isshow = true;
		// Unlike showhighlight, the finger is parented per case. For step 0 it goes under the
		// widget. For step 1 it goes under panelparent, at the world position of the first
		// weapon's upgrade button, and is then moved 26 units down in local space.
		switch (curstepindex)
		{
		case 0:
			this.fingerflag.parent = curshow;
			fingerflag.localPosition = new Vector3(0,-26,0);
			fingerflag.localRotation = Quaternion.Euler(Vector3.zero);
			hintinfowi.alpha = 1f;
			hintlabel.text = "You can change fighters here.\nBut now let's check the equipments first";
			break;
		case 1:
			this.fingerflag.parent = panelparent;
			NGUITools.SetActive(fingerflag.gameObject, true);
			fingerflag.position = MenuUIController.instance.upgradeui.weaponitem[0].upgradebtn.transform.position;
			fingerflag.localPosition += new Vector3(0,-26,0);
			fingerflag.localRotation = Quaternion.Euler(Vector3.zero);
			hintinfowi.alpha = 1f;
			hintlabel.text = "You can change your equipments or upgrade them here";
			break;
		}
		
		NGUITools.SetActive(curshow.gameObject, false);
		NGUITools.SetActive(curshow.gameObject, true);
	}
	
	//进入下一阶段
	public void nextstep_1(GameObject btn)
	{
		// The clicked button's handler is removed, so a later click on it no longer advances the guide.
		if (btn != null)
		{
			UIEventListener.Get(btn).onClick -= nextstep_1;
		}
		if (isshow)
		{
			curshow.parent = oldparent;
			NGUITools.SetActive(curshow.gameObject, false);
			NGUITools.SetActive(curshow.gameObject, true);
			curstepindex += 1;
		}
		switch(curstepindex)
		{
		case 0:
			showhighlight_1(MenuUIController.instance.garageui.upgradebtn, MenuUIController.instance.garageui.upgradebtn.transform);
			Platform.flurryEvent_guide_first(9 + 1);
			break;
		case 1:
			showhighlight_1(bgbtn, bgbtn.transform);
			Platform.flurryEvent_guide_first(9 + 2);
			break;
		}
		if (curstepindex == 2)
		{	
			disable();
			Platform.flurryEvent_guide_first(9 + 3);
		}
	}
	
	//禁用
	public void disable()
	{
		NGUITools.SetActive(uiobj, false);
		GlobalInf.menuuifirst = false;
		//保存菜单状态
		MenuPlayerprefs.instance.setmenufirst();
	}
}
