using UnityEngine;

/// <summary>
/// 制作人员 (credits) screen.
/// </summary>
public class CreditsUI : MonoBehaviour
{
	GameObject uiobj;

	public UIEventListener closebtn;

	void Start()
	{
		closebtn.onClick = OnClickcloseBtn;
	}

	public void enable()
	{
		if (uiobj == null)
		{
			uiobj = gameObject;
		}
		NGUITools.SetActive(uiobj, true);
	}

	public void OnClickcloseBtn(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		disable();
	}

	// Steps the menu state back, as the back key's disable_creditsui does not.
	public void disable()
	{
		NGUITools.SetActive(uiobj, false);
		MenuBackController.instance.BackMenuUIstate();
	}
}
