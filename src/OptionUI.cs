using System.Runtime.CompilerServices;
using UnityEngine;

public class optionUI : MonoBehaviour
{
	private GameObject optionobj;

	public UIEventListener musicbtn;

	public UIEventListener sfxbtn;

	public UIEventListener invertybtn;

	public UIEventListener buttonctlbtn;

	public UIEventListener gravityctlbtn;

	public UIEventListener closebtn;

	public UIEventListener creditsbtn;

	public UISprite musicselect;

	public UISprite sfxselect;

	public UISprite yselect;

	public UISprite btnselect;

	public UISprite graselect;

	public Animation scaleanima;

	private bool isshow;

	public UIEventListener restoreBtn;

	private void Start()
	{
		this.musicbtn.onClick = new UIEventListener.VoidDelegate(this.OnClickmusicBtn);
		this.sfxbtn.onClick = new UIEventListener.VoidDelegate(this.OnClicksfxBtn);
		this.invertybtn.onClick = new UIEventListener.VoidDelegate(this.OnClickyBtn);
		this.buttonctlbtn.onClick = new UIEventListener.VoidDelegate(this.OnClickbuttonctlBtn);
		this.gravityctlbtn.onClick = new UIEventListener.VoidDelegate(this.OnClickgravityctlBtn);
		this.closebtn.onClick = new UIEventListener.VoidDelegate(this.OnClickcloseBtn);
		this.creditsbtn.onClick = new UIEventListener.VoidDelegate(this.OnClickcreditsBtn);
		this.restoreBtn.onClick = new UIEventListener.VoidDelegate(this.OnClickRestore);
	}

	public void OnClickRestore(GameObject btn)
	{
		Platform.Restore();
	}

	public void initinfo()
	{
		if (GlobalInf.PlaneCtrlType == PLANECTRLTYPE.BUTTON)
		{
			this.btnselect.enabled = true;
			this.graselect.enabled = false;
		}
		else
		{
			this.btnselect.enabled = false;
			this.graselect.enabled = true;
		}
		if (GlobalInf.ismusic)
		{
			// Indicator offset -24 marks the option on and 24 marks it off; the same pair is used
			// for music, sound effects and inverted Y.
			this.musicselect.transform.localPosition = new Vector3(-24f, 0f, 0f);
		}
		else
		{
			this.musicselect.transform.localPosition = new Vector3(24f, 0f, 0f);
		}
		if (GlobalInf.issfx)
		{
			this.sfxselect.transform.localPosition = new Vector3(-24f, 0f, 0f);
		}
		else
		{
			this.sfxselect.transform.localPosition = new Vector3(24f, 0f, 0f);
		}
		if (GlobalInf.isinverty)
		{
			this.yselect.transform.localPosition = new Vector3(-24f, 0f, 0f);
		}
		else
		{
			this.yselect.transform.localPosition = new Vector3(24f, 0f, 0f);
		}
		// Level 3 closes through GameUIController without playing the reverse animation, so only
		// other levels shrink the panel to 0.1 and pop it open.
		if (MidLoading.loadlevel != 3)
		{
			this.scaleanima.Stop();
			this.scaleanima.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			// Playing two frames later lets the panel activate first; enable calls initinfo before
			// SetActive, so an immediate Play could run on an inactive object.
			Invoke("animplay", Time.deltaTime * 2f);
		}
	}

	/// <summary>
	/// Finds its own GameObject lazily because optionobj is private and never assigned in Start.
	/// </summary>
	public void enable()
	{
		if (this.optionobj == null)
		{
			this.optionobj = gameObject;
		}
		this.initinfo();
		NGUITools.SetActive(this.optionobj, true);
		this.isshow = true;
	}

	public void OnClickmusicBtn(GameObject btn)
	{
		if (GlobalInf.ismusic)
		{
			this.musicselect.transform.localPosition = new Vector3(24f, 0f, 0f);
			GlobalInf.ismusic = false;
			PlayerPrefs.SetInt("ismusic", 0);
			MonoInstance<AudioController>.instance.turnOffMusic();
		}
		else
		{
			this.musicselect.transform.localPosition = new Vector3(-24f, 0f, 0f);
			GlobalInf.ismusic = true;
			PlayerPrefs.SetInt("ismusic", 1);
			// Music restarts only on level 1; elsewhere the flag is saved and the music stays off.
			if (MidLoading.loadlevel == 1)
			{
				MonoInstance<AudioController>.instance.turnOnMusic();
			}
		}
	}

	public void OnClicksfxBtn(GameObject btn)
	{
		if (GlobalInf.issfx)
		{
			this.sfxselect.transform.localPosition = new Vector3(24f, 0f, 0f);
			GlobalInf.issfx = false;
			PlayerPrefs.SetInt("issfx", 0);
		}
		else
		{
			this.sfxselect.transform.localPosition = new Vector3(-24f, 0f, 0f);
			GlobalInf.issfx = true;
			PlayerPrefs.SetInt("issfx", 1);
		}
	}

	public void OnClickyBtn(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0f);
		if (GlobalInf.isinverty)
		{
			this.yselect.transform.localPosition = new Vector3(24f, 0f, 0f);
			GlobalInf.isinverty = false;
			PlayerPrefs.SetInt("isinverty", 0);
		}
		else
		{
			this.yselect.transform.localPosition = new Vector3(-24f, 0f, 0f);
			GlobalInf.isinverty = true;
			PlayerPrefs.SetInt("isinverty", 1);
		}
	}

	public void OnClickbuttonctlBtn(GameObject btn)
	{
		// Repeated taps on the active mode are ignored, so no sound plays and nothing is
		// rewritten.
		if (GlobalInf.PlaneCtrlType != PLANECTRLTYPE.BUTTON)
		{
			GlobalInf.PlaneCtrlType = PLANECTRLTYPE.BUTTON;
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0f);
			// On level 3 the on-screen controls are rebuilt at once so the new steering mode
			// applies mid-flight.
			if (MidLoading.loadlevel == 3)
			{
				UIController.instance.setcontrollUI();
			}
			this.btnselect.enabled = true;
			this.graselect.enabled = false;
			// Stored as 0 for button and 1 for tilt under the "controltype" key.
			PlayerPrefs.SetInt("controltype", 0);
		}
	}

	public void OnClickgravityctlBtn(GameObject btn)
	{
		if (GlobalInf.PlaneCtrlType != PLANECTRLTYPE.GRAVITY)
		{
			GlobalInf.PlaneCtrlType = PLANECTRLTYPE.GRAVITY;
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0f);
			if (MidLoading.loadlevel == 3)
			{
				UIController.instance.setcontrollUI();
			}
			this.btnselect.enabled = false;
			this.graselect.enabled = true;
			PlayerPrefs.SetInt("controltype", 1);
		}
	}

	public void OnClickcreditsBtn(GameObject btn)
	{
		if (MidLoading.loadlevel == 1)
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0f);
			this.disable();
			MenuUIController.instance.enable_creditsui();
		}
		else
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0f);
			GameUIController.instance.enable_inter();
		}
	}

	public void animplay()
	{
		this.scaleanima["PopWinAnimation"].time = 0f;
		this.scaleanima["PopWinAnimation"].speed = 1f;
		this.scaleanima.Play();
	}

	public void OnClickcloseBtn(GameObject btn)
	{
		// isshow blocks a second close while the reverse animation is still running, which would
		// otherwise schedule disable twice.
		if (this.isshow)
		{
			this.isshow = false;
			if (MidLoading.loadlevel == 3)
			{
				GameUIController.instance.disable_optionui();
			}
			else
			{
				// Plays the pop clip backwards from its end; disable is timed to the clip length
				// so the panel hides when the shrink finishes.
				this.scaleanima["PopWinAnimation"].time = this.scaleanima.clip.length;
				this.scaleanima["PopWinAnimation"].speed = -1f;
				this.scaleanima.Play();
				Invoke("disable", this.scaleanima.clip.length);
			}
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0f);
		}
	}

	public void disable()
	{
		if (this.optionobj == null)
		{
			this.optionobj = gameObject;
		}
		NGUITools.SetActive(this.optionobj, false);
		// Returns control to the in-game or menu state depending on the loaded level.
		if (MidLoading.loadlevel == 3)
		{
			gamebackctl.instance.BackGameUIstate();
		}
		else
		{
			MenuBackController.instance.BackMenuUIstate();
		}
	}
}
