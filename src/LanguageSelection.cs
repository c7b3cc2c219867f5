using UnityEngine;

/// <summary>
/// Attaching this script to an object will automatically keep track of UIPopupList's value according to the saved PlayerPrefs's language.
/// </summary>

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Start ()
	{
		mList = GetComponent<UIPopupList>();

		// With no known languages, the inspector items stay as they are, but onChange is still
		// hooked up.
		if (Localization.knownLanguages != null)
		{
			mList.items.Clear();
            
			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; i++)
				mList.items.Add(Localization.knownLanguages[i]);

			mList.value = Localization.language;
		}
        EventDelegate.Add(mList.onChange, OnChange);

    }

    void OnChange()
    {
        // UIPopupList.current is the list that raised this change.
        Localization.language = UIPopupList.current.value;

    }

}
