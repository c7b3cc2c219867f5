using UnityEngine;

/// <summary>
/// 宝箱说明 (box contents) screen.
/// </summary>
public class boxinfoUI : MonoBehaviour
{
	public void enable()
	{
	}

	public void disable()
	{
	}
}
