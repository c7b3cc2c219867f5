/*
 * Shows one page of four purchases and starts billing for the one chosen; buyok adds the bought
 * amount when a payment succeeds. A product id is page*4 + slot, and both sides decode it from the
 * same getnum table.
 */
using UnityEngine;

/// <summary>
/// 充值 screen: coins, diamonds and energy.
/// </summary>
public class ChargeUI : MonoBehaviour
{
	GameObject uiobj;

	public UIEventListener closebtn;
	public UIEventListener[] buybtns;		//每页4个商品
	public UILabel[] getlabels;			//得到的数量
	public UILabel[] pricelabels;		//价格
	public UILabel energylabel;			//当前体力

	//页: 0 金币, 1 钻石, 2 体力; 商品 i 的计费点是 页*4+i
	int curnum;
	/// <summary>
	/// enable accepts only pages 0 to 2 and at most four buttons, the bounds of this table.
	/// </summary>
	int[,] getnum = { { 2000, 11000, 24000, 60000 }, { 60, 330, 720, 1800 }, { 30, 60, 150, 300 } };
	string[] price = { "$0.99", "$4.99", "$9.99", "$19.99" };

	void Start()
	{
		closebtn.onClick = OnClickcloseBtn;
		for (int i = 0; i < buybtns.Length; i++)
		{
			buybtns[i].onClick = OnClickbuyBtn;
		}
	}

	public void enable(int num)
	{
		if (uiobj == null)
		{
			uiobj = gameObject;
		}
		NGUITools.SetActive(uiobj, true);
		curnum = num;
		for (int i = 0; i < buybtns.Length; i++)
		{
			getlabels[i].text = "+" + getnum[curnum, i];
			pricelabels[i].text = price[i];
		}
		showenergynum();
	}

	public void OnClickbuyBtn(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);
		for (int i = 0; i < buybtns.Length; i++)
		{
			if (buybtns[i].gameObject == btn)
			{
				// For example, the third button on page 1 sends id 6.
				Platform.Billing(curnum * 4 + i);
			}
		}
	}

	//支付成功后由PurchaseManager调用
	public void buyok(int id)
	{
		// Decodes the id: 6 / 4 gives page 1 and 6 % 4 gives slot 2, so 720 diamonds.
		int count = getnum[id / 4, id % 4];
		switch (id / 4)
		{
		case 0:
			MenuPlayerprefs.instance.AddMoney(count);
			break;
		case 1:
			MenuPlayerprefs.instance.AddDiamond(count);
			break;
		case 2:
			MenuPlayerprefs.instance.AddEnergy(count);
			// Only an energy purchase refreshes the label on this screen.
			showenergynum();
			break;
		}
	}

	public void showenergynum()
	{
		energylabel.text = MenuPlayerprefs.instance.allenergy + "/" + MenuPlayerprefs.instance.maxenergy;
	}

	public void OnClickcloseBtn(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		MenuUIController.instance.disable_chargeui();
	}

	// MenuUIController.disable_chargeui steps the menu state back itself.
	public void disable()
	{
		NGUITools.SetActive(uiobj, false);
	}
}
