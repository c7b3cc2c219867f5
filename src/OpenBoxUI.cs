/*
 * Shows what one box gave. Callers clear and fill itemlist with BoxUI animation indexes, and
 * enable then plays each item's tween outward from the box. isshow keeps the menu state stack
 * balanced: openboxui is pushed once when shown and popped once on OK.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 开宝箱 screen: the items one box gave.
/// </summary>
public class OpenBoxUI : MonoBehaviour
{
	public BoxUI boxui;
	public UIEventListener okbtn;

	private GameObject uiobj;
	private List<int> itemlist = new List<int>();	//BoxUI.itemanimas的下标: 0钻石 1金币 2能量 3以后碎片
	private bool isshow;

	void Start()
	{
		okbtn.onClick = OnClickokBtn;
	}

	public void enable()
	{
		if (uiobj == null)
		{
			uiobj = gameObject;
		}
		NGUITools.SetActive(uiobj, true);
		MonoInstance<AudioController>.instance.play(AudioType.openbox);
		// Calling enable again while shown replays the animations without pushing the state a
		// second time.
		if (!isshow)
		{
			isshow = true;
			MenuBackController.instance.ChangeMenuUIstate(MenuUIState.openboxui);
		}
		// 物品从宝箱中间飞到各自的位置
		for (int i = 0; i < itemlist.Count; i++)
		{
			TweenPosition anima = boxui.itemanimas[itemlist[i]];
			anima.GetComponent<UIWidget>().alpha = 1f;
			// from is reset on every call so each tween restarts from the centre of its parent,
			// not from where it last stopped.
			anima.from = Vector3.zero;
			anima.ResetToBeginning();
			anima.PlayForward();
		}
	}

	public void Additem(int index)
	{
		itemlist.Add(index);
	}

	public void clearlist()
	{
		itemlist.Clear();
	}

	public void SetFalseObj()
	{
		if (uiobj == null)
		{
			uiobj = gameObject;
		}
		NGUITools.SetActive(uiobj, false);
	}

	public void OnClickokBtn(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		SetFalseObj();
		if (isshow)
		{
			isshow = false;
			MenuBackController.instance.BackMenuUIstate();
		}
	}
}
