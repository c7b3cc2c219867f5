using UnityEngine;

/// <summary>
/// Loading screen of the battle scene; MidLoading hands it the progress and tip. When it is full
/// the battle starts (GlobalInf.loading_over).
/// </summary>
public class GameLoad : MonoBehaviour
{
	public static int curprogress;
	public static int tipsindex;

	public UILabel percentlabel;
	public UISprite slidersp;
	public UILabel tipslabel;

	GameObject uiobj;
	int progress;
	bool isloading = false;

	public void enable()
	{
		if (uiobj == null) uiobj = gameObject;
		NGUITools.SetActive(uiobj, true);
		GlobalInf.loading_over = false;
		progress = curprogress;
		tipslabel.text = "Tips:" + GlobalInf.tips[tipsindex];
		isloading = true;
	}

	void Update()
	{
		if (!isloading) return;
		//接着MidLoading的进度走到100
		if (progress < 100)
		{
			progress += 1;
		}
		percentlabel.text = progress + "%";
		slidersp.fillAmount = progress / 100f;
		if (progress >= 100)
		{
			isloading = false;
			GlobalInf.loading_over = true;
			GameUIController.instance.firstshow();
			disable();
		}
	}

	public void disable()
	{
		NGUITools.SetActive(uiobj, false);
	}
}
