// Stand-in for NGUI's UIBasicSprite: the base of sprites, holding the filled share (fillAmount, 0..1) a filled sprite shows.
using UnityEngine;

public class UIBasicSprite : UIWidget
{
	float mFillAmount = 1f;

	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}
