using UnityEngine;

/// <summary>
/// Pop-up that shows what was received.
/// </summary>
public class PopupPanel : MonoBehaviour
{
	public void Show(int type, int count1, int count2)
	{
	}
}
