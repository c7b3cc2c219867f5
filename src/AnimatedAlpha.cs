using UnityEngine;

/// <summary>
/// Simple script that sets the alpha of the widget or panel specified on object.
/// </summary>

[ExecuteInEditMode]
public class AnimatedAlpha : MonoBehaviour
{
	UIWidget mWidget;
	UIPanel mPanel;
	
	[Range(0f, 1f)]
	public float alpha = 1f;

	void OnEnable ()
	{
		mWidget = GetComponent<UIWidget>();
		mPanel = GetComponent<UIPanel>();
		// Applies the alpha right away, also in edit mode, so it shows before the first
		// LateUpdate.
		LateUpdate();
	}

	void LateUpdate ()
	{
		// Either component may be missing; each one found gets the same alpha.
		if (mWidget) mWidget.alpha = alpha;
		if (mPanel) mPanel.alpha = alpha;
	}
}
