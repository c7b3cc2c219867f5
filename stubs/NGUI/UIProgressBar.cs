// Stand-in for NGUI's UIProgressBar: a value 0..1; a change fires onChange (with `current` set) and shows on the foreground widget's fill.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;

	public UIWidget foregroundWidget;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] protected float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			UpdateForeground();
			UIProgressBar before = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = before;
		}
	}

	protected virtual void UpdateForeground()
	{
		UIBasicSprite fill = foregroundWidget as UIBasicSprite;
		if (fill != null) fill.fillAmount = mValue;
	}
}
