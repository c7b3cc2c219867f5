using UnityEngine;

/// <summary>
/// A pooled effect. showeffect plays it once and gives it back to the pool after lifetime;
/// effects opened by their owner (smoke, death explosions) are given back by the owner.
/// </summary>
public class Effectobj : MonoBehaviour
{
	public EFFECTTYPE effecttype;
	public float lifetime = 2f;

	public void showeffect()
	{
		UnityVersionUtil.SetActiveRecursive(gameObject, true);
		Invoke("recycle", lifetime);
	}

	void recycle()
	{
		EffectPool.instance.RecycleEffect(effecttype, this);
	}
}
