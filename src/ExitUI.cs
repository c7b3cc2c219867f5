using UnityEngine;

/// <summary>
/// 退出 (quit) screen.
/// </summary>
public class ExitUI : MonoBehaviour
{
	GameObject uiobj;

	public UIEventListener yesbtn;
	public UIEventListener nobtn;
	public UIEventListener ratebtn;

	void Start()
	{
		yesbtn.onClick = OnClickyesBtn;
		nobtn.onClick = OnClicknoBtn;
		ratebtn.onClick = OnClickrateBtn;
	}

	public void enable()
	{
		if (uiobj == null)
		{
			uiobj = gameObject;
		}
		NGUITools.SetActive(uiobj, true);
		// The back key hides this ad first (MenuBackController, exitui).
		Platform.ShowFullScreenSmall();
	}

	public void OnClickyesBtn(GameObject btn)
	{
		Application.Quit();
	}

	public void OnClicknoBtn(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		disable();
	}

	public void OnClickrateBtn(GameObject btn)
	{
		Platform.Rating();
	}

	// Steps the menu state back, as the back key's disable_exitui does not.
	public void disable()
	{
		NGUITools.SetActive(uiobj, false);
		MenuBackController.instance.BackMenuUIstate();
	}
}
