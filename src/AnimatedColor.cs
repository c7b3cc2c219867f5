using UnityEngine;

/// <summary>
/// Makes it possible to animate the color of the widget.
/// Simply attach it to an object that has a UIWidget on it.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(UIWidget))]
public class AnimatedColor : MonoBehaviour
{
	UIWidget mWidget;
	public Color color = Color.white;

	void OnEnable ()
	{
		mWidget = GetComponent<UIWidget>();
		// Pushes the colour right away; RequireComponent ensures mWidget is set for LateUpdate.
		LateUpdate();
	}

	void LateUpdate ()
	{
		mWidget.color = color;
	}
}
