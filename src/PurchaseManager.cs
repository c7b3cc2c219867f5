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
			if (!_instance)
			{
				GameObject obj = new GameObject("PurchaseManager");
				_instance = obj.AddComponent<PurchaseManager>();
				DontDestroyOnLoad(obj);
			}
			return _instance;
		}
	}

	public void InitSDK()
	{
	}
}
