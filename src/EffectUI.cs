using UnityEngine;

/// <summary>
/// Reward effect flying from a button (type picks the reward).
/// </summary>
public class EffectUI : MonoBehaviour
{
	public void enable(Vector3 start, int type)
	{
	}

	public void clear()
	{
	}
}
