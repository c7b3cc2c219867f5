/*
 * Each frame sets the global shader LOD to (quality level + 1) × 100 when it changes; for example,
 * level 2 gives 300.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/Examples/Shader Quality")]
public class ShaderQuality : MonoBehaviour {
	private int mCurrent = 600;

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
