using UnityEngine;

/// <summary>
/// 特效池: explosions and smoke, by type.
/// </summary>
public class EffectPool : MonoBehaviour
{
	public static EffectPool instance;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public Effectobj GetEffectObj(EFFECTTYPE type)
	{
		return null;
	}

	public void RecycleEffect(EFFECTTYPE type, Effectobj obj)
	{
	}
}
