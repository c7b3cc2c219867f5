using UnityEngine;

/// <summary>
/// 退出 (quit) screen.
/// </summary>
public class ExitUI : MonoBehaviour
{
	public void enable()
	{
	}

	public void disable()
	{
	}
}
