using UnityEngine;

/// <summary>
/// Pop-up that shows what was received.
/// </summary>
public class PopupPanel : MonoBehaviour
{
	GameObject uiobj;

	public UIEventListener okbtn;
	public UILabel moneylabel;
	public UILabel diamondlabel;

	void Start()
	{
		okbtn.onClick = OnClickokBtn;
	}

	// type 2: count1 钻石; type 3: count1 金币 and count2 钻石
	public void Show(int type, int count1, int count2)
	{
		if (uiobj == null)
		{
			uiobj = gameObject;
		}
		NGUITools.SetActive(uiobj, true);
		NGUITools.SetActive(moneylabel.gameObject, type == 3);
		if (type == 3)
		{
			moneylabel.text = "+" + count1;
			diamondlabel.text = "+" + count2;
		}
		else
		{
			diamondlabel.text = "+" + count1;
		}
	}

	public void OnClickokBtn(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		NGUITools.SetActive(uiobj, false);
	}
}
