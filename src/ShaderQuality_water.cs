/*
 * Each frame sets the global shader LOD to (quality level + 1) × 100 when it changes. Because
 * mCurrent is public, an inspector value equal to that result skips the first set.
 */
using UnityEngine;

[AddComponentMenu("Common/Shader Quality")]
[ExecuteInEditMode]
public class ShaderQuality_water : MonoBehaviour
{
	public int mCurrent = 600;

	private void Update()
	{
		int quality = (QualitySettings.GetQualityLevel() + 1) * 100;
		if (mCurrent != quality)
		{
			mCurrent = quality;
			Shader.globalMaximumLOD = mCurrent;
		}
	}
}
