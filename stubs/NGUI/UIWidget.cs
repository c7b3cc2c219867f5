// Stand-in for NGUI's UIWidget: a UI element's colour, alpha, size and depth (no drawing; the values are kept for the scripts and the player's `show`).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	public int depth;

	public float alpha { get { return color.a; } set { color.a = value; } }
	public Vector2 localSize { get { return new Vector2(width, height); } }

	public void SetDimensions(int w, int h) { width = w; height = h; }
	public virtual void MakePixelPerfect() { }
}
