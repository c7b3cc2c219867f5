using UnityEngine;

/// <summary>
/// 充值 screen: coins, diamonds and energy.
/// </summary>
public class ChargeUI : MonoBehaviour
{
	public void enable(int num)
	{
	}

	public void disable()
	{
	}

	public void showenergynum()
	{
	}
}
