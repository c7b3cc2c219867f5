/*
 * Runs a loading bar that climbs one percent per frame from a start value, then opens the menu and
 * hides itself. curprogress and tipsindex are static so a loader in another scene can preset them;
 * otherwise enable restarts at 0 with a random tip.
 */
using UnityEngine;

/// <summary>
/// Loading screen of the menu scene; MidLoading hands it the progress and tip.
/// </summary>
public class MenuLoad : MonoBehaviour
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
		//从Logo进来没有MidLoading, 自己从0开始
		if (MidLoading.loadlevel != 1)
		{
			MidLoading.loadlevel = 1;
			curprogress = 0;
			tipsindex = Random.Range(0, GlobalInf.tips.Length);
		}
		progress = curprogress;
		tipslabel.text = "Tips:" + GlobalInf.tips[tipsindex];
		isloading = true;
	}

	void Update()
	{
		if (!isloading) return;
		if (progress < 100)
		{
			// One step per frame, so the time depends on frame rate: from 0 it takes 100 frames.
			progress += 1;
		}
		percentlabel.text = progress + "%";
		slidersp.fillAmount = progress / 100f;
		if (progress >= 100)
		{
			isloading = false;
			MenuUIController.instance.firstshow();
			disable();
		}
	}

	public void disable()
	{
		NGUITools.SetActive(uiobj, false);
	}
}
