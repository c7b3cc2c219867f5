using UnityEngine;

/// <summary>
/// Reward effect flying from a button (type picks the reward).
/// </summary>
public class EffectUI : MonoBehaviour
{
	public UISprite flagsp;
	public TweenPosition flyanima;		//飞向顶栏

	//0 金币, 1 钻石, 2 体力, 3 宝箱
	public string[] flagname;

	private int curtype;

	public void enable(Vector3 start, int type)
	{
		curtype = type;
		NGUITools.SetActive(gameObject, true);
		flagsp.spriteName = flagname[type];
		flyanima.transform.position = start;
		flyanima.from = flyanima.transform.localPosition;
		flyanima.ResetToBeginning();
		flyanima.PlayForward();
		Invoke("clear", flyanima.duration);
	}

	public void clear()
	{
		CancelInvoke("clear");
		NGUITools.SetActive(gameObject, false);
		// The box has landed: the box tab shows the new count.
		if (curtype == 3)
		{
			MenuUIController.instance.rewardui.boxui.refreshbox();
		}
	}
}
