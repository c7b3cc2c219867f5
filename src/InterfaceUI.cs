/*
 * Shows a two-page pause panel. Opening it freezes time and hides the platform feature view. The
 * close button first swaps to the second page and then closes the panel, and closing resumes time
 * only when the game UI state returns to normal.
 */
using UnityEngine;

/// <summary>
/// 暂停界面使用的脚本
/// </summary>
public class InterfaceUI : MonoBehaviour 
{
	private GameObject uiobj = null;
	public UIEventListener closebtn = null;
	public UIWidget contain1 = null;
	public UIWidget contain2 = null;
	
	void Start()
	{
		closebtn.onClick = OnClickcloseBtn;
	}
	
	public void OnClickcloseBtn(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		// The exact comparison works because this class only ever sets alpha to 0 or 1.
		if (contain2.alpha == 1.0f)
		{
			disable();
		}
		else
		{
			contain1.alpha = 0f;
			contain2.alpha = 1.0f;
		}
	}
	
	public void init_ui_info()
	{
		Time.timeScale = 0;
		
		contain1.alpha = 1.0f;
		contain2.alpha = 0f;
		
		Platform.HideFeatureView();
	}
	
	//可用
	public void enable()
	{
		if (uiobj == null)
		{
			uiobj = this.gameObject;
		}
		//时间停止
		NGUITools.SetActive(uiobj, true);
		
		init_ui_info();
	}
	
	//禁用
	public void disable()
	{
		NGUITools.SetActive(uiobj, false);
		
		gamebackctl.instance.BackGameUIstate();
		
		if(gamebackctl.instance.curstate == GameUIState.normal)
		{
			Time.timeScale = 1;
		}
		else
		{
			Platform.ShowFeatureView();
		}
	}
}
