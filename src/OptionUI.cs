/*
 * Drives the options panel. Each button handler flips a shared GlobalInf setting, updates its
 * indicator sprite and saves the choice to PlayerPrefs. enable() syncs the indicators to GlobalInf
 * through initinfo() before showing the panel. Closing plays the pop animation backward and calls
 * disable() when it ends, except when loadlevel is 3, where GameUIController hides the panel.
 * disable() then hands UI state back to the game or menu back-handler.
 */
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
		// Each callback receives the clicked GameObject, which none of the handlers use.
		musicbtn.onClick = OnClickmusicBtn;
		sfxbtn.onClick = OnClicksfxBtn;
		invertybtn.onClick = OnClickyBtn;
		buttonctlbtn.onClick = OnClickbuttonctlBtn;
		gravityctlbtn.onClick = OnClickgravityctlBtn;
		closebtn.onClick = OnClickcloseBtn;
		creditsbtn.onClick = OnClickcreditsBtn;
		restoreBtn.onClick = OnClickRestore;
	}

	public void OnClickRestore(GameObject btn)
	{
		Platform.Restore();
	}

	public void initinfo()
	{
		if (GlobalInf.PlaneCtrlType == PLANECTRLTYPE.BUTTON)
		{
			btnselect.enabled = true;
			graselect.enabled = false;
		}
		else
		{
			btnselect.enabled = false;
			graselect.enabled = true;
		}
		if (GlobalInf.ismusic)
		{
			// An indicator x of -24 marks a setting as on and 24 as off; the click handlers use
			// the same offsets, so change them together.
			musicselect.transform.localPosition = new Vector3(-24f, 0f, 0f);
		}
		else
		{
			musicselect.transform.localPosition = new Vector3(24f, 0f, 0f);
		}
		if (GlobalInf.issfx)
		{
			sfxselect.transform.localPosition = new Vector3(-24f, 0f, 0f);
		}
		else
		{
			sfxselect.transform.localPosition = new Vector3(24f, 0f, 0f);
		}
		if (GlobalInf.isinverty)
		{
			yselect.transform.localPosition = new Vector3(-24f, 0f, 0f);
		}
		else
		{
			yselect.transform.localPosition = new Vector3(24f, 0f, 0f);
		}
		// Outside loadlevel 3 the panel pops in: it is shrunk to 0.1 scale and animplay starts the
		// animation two frame-times later.
		if (MidLoading.loadlevel != 3)
		{
			scaleanima.Stop();
			scaleanima.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			Invoke("animplay", Time.deltaTime * 2f);
		}
	}

	public void enable()
	{
		if (optionobj == null)
		{
			// Lazily caches this GameObject, so enable and disable both work whichever runs first.
			optionobj = gameObject;
		}
		// initinfo runs before activation so the indicators already match GlobalInf when the panel
		// appears.
		initinfo();
		NGUITools.SetActive(optionobj, true);
		// isshow makes OnClickcloseBtn act once, so extra close clicks during the reverse
		// animation do not schedule a second disable.
		isshow = true;
	}

	public void OnClickmusicBtn(GameObject btn)
	{
		if (GlobalInf.ismusic)
		{
			musicselect.transform.localPosition = new Vector3(24f, 0f, 0f);
			GlobalInf.ismusic = false;
			PlayerPrefs.SetInt("ismusic", 0);
			MonoInstance<AudioController>.instance.turnOffMusic();
		}
		else
		{
			musicselect.transform.localPosition = new Vector3(-24f, 0f, 0f);
			GlobalInf.ismusic = true;
			PlayerPrefs.SetInt("ismusic", 1);
			// Music restarts at once only when loadlevel is 1; elsewhere only the flag and the
			// saved preference change.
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
			sfxselect.transform.localPosition = new Vector3(24f, 0f, 0f);
			GlobalInf.issfx = false;
			PlayerPrefs.SetInt("issfx", 0);
		}
		else
		{
			sfxselect.transform.localPosition = new Vector3(-24f, 0f, 0f);
			GlobalInf.issfx = true;
			PlayerPrefs.SetInt("issfx", 1);
		}
	}

	public void OnClickyBtn(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0f);
		if (GlobalInf.isinverty)
		{
			yselect.transform.localPosition = new Vector3(24f, 0f, 0f);
			GlobalInf.isinverty = false;
			PlayerPrefs.SetInt("isinverty", 0);
		}
		else
		{
			yselect.transform.localPosition = new Vector3(-24f, 0f, 0f);
			GlobalInf.isinverty = true;
			PlayerPrefs.SetInt("isinverty", 1);
		}
	}

	public void OnClickbuttonctlBtn(GameObject btn)
	{
		// Clicking the control type that is already selected does nothing, not even the click
		// sound.
		if (GlobalInf.PlaneCtrlType != PLANECTRLTYPE.BUTTON)
		{
			GlobalInf.PlaneCtrlType = PLANECTRLTYPE.BUTTON;
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0f);
			if (MidLoading.loadlevel == 3)
			{
				// In loadlevel 3 the in-game control UI is rebuilt for the new type.
				UIController.instance.setcontrollUI();
			}
			btnselect.enabled = true;
			graselect.enabled = false;
			// The control type is saved as 0 for BUTTON and 1 for GRAVITY.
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
			btnselect.enabled = false;
			graselect.enabled = true;
			PlayerPrefs.SetInt("controltype", 1);
		}
	}

	public void OnClickcreditsBtn(GameObject btn)
	{
		// In loadlevel 1 the options panel closes and the credits panel opens; elsewhere
		// GameUIController.enable_inter is called and the panel stays open.
		if (MidLoading.loadlevel == 1)
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0f);
			disable();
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
		// Rewinding to time 0 at speed 1 plays the pop-in forward; OnClickcloseBtn reuses the same
		// clip backward.
		scaleanima["PopWinAnimation"].time = 0f;
		scaleanima["PopWinAnimation"].speed = 1f;
		scaleanima.Play();
	}

	public void OnClickcloseBtn(GameObject btn)
	{
		if (isshow)
		{
			isshow = false;
			if (MidLoading.loadlevel == 3)
			{
				GameUIController.instance.disable_optionui();
			}
			else
			{
				// Starting at the clip's end with speed -1 plays the pop-in in reverse. disable is
				// scheduled for one clip length later, so the panel hides when the animation
				// finishes.
				scaleanima["PopWinAnimation"].time = scaleanima.clip.length;
				scaleanima["PopWinAnimation"].speed = -1f;
				scaleanima.Play();
				Invoke("disable", scaleanima.clip.length);
			}
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0f);
		}
	}

	public void disable()
	{
		if (optionobj == null)
		{
			optionobj = gameObject;
		}
		NGUITools.SetActive(optionobj, false);
		// UI state is returned to gamebackctl in loadlevel 3 and to MenuBackController otherwise.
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
