// Stand-in for NGUI's UIPanel: the container of widgets, with the alpha (0..1) and draw depth the scripts set.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public int depth;
	float mAlpha = 1f;

	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}
