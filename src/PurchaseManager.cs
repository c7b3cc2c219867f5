using UnityEngine;

/// <summary>
/// Receives the billing answers; one instance lives across scenes.
/// </summary>
public class PurchaseManager : MonoBehaviour
{
	static PurchaseManager _instance = null;
	public static PurchaseManager Instance
	{
		get
		{
			// The object name must stay "PurchaseManager": the billing plug-in sends its answers to it.
			if (!_instance)
			{
				GameObject obj = new GameObject("PurchaseManager");
				_instance = obj.AddComponent<PurchaseManager>();
				DontDestroyOnLoad(obj);
			}
			return _instance;
		}
	}

	/// <summary>
	/// 初始化支付,整个游戏中只需要调用一次 (the plug-in needs nothing more than the object above)
	/// </summary>
	public void InitSDK()
	{
		Debug.Log("PurchaseManager.InitSDK()");
	}

	/// <summary>
	/// 支付结果 "id,1" 成功, "id,0" 失败. Ids 0-11 are the charge screen's goods, 12 and 13 the sale packs.
	/// </summary>
	void OnBillingResult(string result)
	{
		string[] info = result.Split(',');
		int id = int.Parse(info[0]);
		// An unpaid answer changes nothing.
		if (info[1] != "1")
		{
			return;
		}
		if (id >= 12)
		{
			MenuPlayerprefs.instance.ForSaleGive(id);
		}
		else
		{
			MenuUIController.instance.chargeui.buyok(id);
		}
	}

	/// <summary>
	/// 恢复购买 "1" 成功: both sale packs are given back.
	/// </summary>
	void OnRestoreResult(string result)
	{
		if (result == "1")
		{
			MenuPlayerprefs.instance.ForRestore(12);
			MenuPlayerprefs.instance.ForRestore(13);
		}
	}
}
