using UnityEngine;

/// <summary>
/// 开宝箱 screen: the items one box gave.
/// </summary>
public class OpenBoxUI : MonoBehaviour
{
	public void enable()
	{
	}

	public void Additem(int index)
	{
	}

	public void clearlist()
	{
	}

	public void SetFalseObj()
	{
	}
}
