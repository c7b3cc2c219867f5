// Stands in for the Android ad plug-in, Java class com.apple.AmostApse (reached through AndroidJavaClass).
using UnityEngine;

public class AmostApse
{
	public const string ClassName = "com.apple.AmostApse";

	string handleName;

	public static void Register() { AndroidJavaClass.Register(ClassName, new AmostApse()); }

	public void init(AndroidJavaObject activity) { Debug.Log("AmostApse.init()"); }

	public void setHandleName(AndroidJavaObject activity, string name)
	{
		handleName = name;
		Debug.Log("AmostApse.setHandleName(\"" + name + "\")");
	}

	public bool checkVideoIsReadyToPlay() { return true; }

	// 20-23: rewarded videos; 3: the corner interstitial that pays out. Both report handleResult("1") after ~1 s.
	// Others (0-2, 10, 11...): interstitials, only logged.
	public void showAd(int position)
	{
		if (position == 3 || (position >= 20 && position <= 23))
		{
			Debug.Log("AmostApse.showAd(" + position + "): rewarded video playing");
			PluginTimer.SendLater(1f, handleName, "handleResult", "1");
		}
		else
			Debug.Log("AmostApse.showAd(" + position + "): interstitial");
	}
}
