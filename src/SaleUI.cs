/*
 * A sale popup that shows a countdown from MainUI.caltime every frame and starts a purchase chosen
 * by the saleid preference. Opening plays PopWinAnimation forward from a small scale, and closing
 * plays it backward, then calls disable when it ends. isshow keeps opening or closing from
 * starting twice.
 */
using UnityEngine;

public class SaleUI : MonoBehaviour {
	private GameObject uiobj;

	public UIEventListener buybtn;

	public UIEventListener closebtn;

	public Animation scaleanima;

	public UILabel timelabel;

	private bool isshow;

	private void Start()
	{
		buybtn.onClick = OnClickbuyBtn;
		closebtn.onClick = OnClickcloseBtn;
	}

	private void Update()
	{
		timelabel.text = MyMath.longtimeset(MainUI.caltime);
	}

	public void OnClickbuyBtn(GameObject btn)
	{
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0f);
		// saleid 0 bills item 12 and saleid 2 bills item 13; any other value is treated as already
		// bought.
		if (MenuPlayerprefs.instance.saleid == 0)
		{
			Platform.Billing(12);
		}
		else if (MenuPlayerprefs.instance.saleid == 2)
		{
			Platform.Billing(13);
		}
		else
		{
			Platform.ToastShort("You've already bought it!");
		}
	}

	public void init_ui_info()
	{
		if (!isshow)
		{
			isshow = true;
			scaleanima.Stop();
			scaleanima.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			// The scale is set to 0.1 first, and the animation starts about two frames later
			// through Invoke.
			Invoke("animplay", Time.deltaTime * 2f);
		}
	}

	public void animplay()
	{
		scaleanima["PopWinAnimation"].time = 0f;
		scaleanima["PopWinAnimation"].speed = 1f;
		scaleanima.Play();
	}

	public void enable()
	{
		if (uiobj == null)
		{
			uiobj = gameObject;
		}
		init_ui_info();
		NGUITools.SetActive(uiobj, true);
	}

	public void OnClickcloseBtn(GameObject btn)
	{
		if (isshow)
		{
			isshow = false;
			// A null btn, as from a call made in code, closes the popup without the click sound.
			if (btn != null)
			{
                MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0f);
			}
			scaleanima["PopWinAnimation"].time = scaleanima.clip.length;
			scaleanima["PopWinAnimation"].speed = -1f;
			scaleanima.Play();
			Invoke("disable", scaleanima.clip.length);
		}
	}

	public void disable()
	{
		// Only a shown screen steps the menu state back (a restore from the options also calls this).
		if (!gameObject.activeSelf)
		{
			return;
		}
		isshow = false;
		MenuBackController.instance.BackMenuUIstate();
		NGUITools.SetActive(uiobj, false);
	}
}
