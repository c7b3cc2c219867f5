using UnityEngine;

/// <summary>
/// 制作人员 (credits) screen.
/// </summary>
public class CreditsUI : MonoBehaviour
{
	public void enable()
	{
	}

	public void disable()
	{
	}
}
