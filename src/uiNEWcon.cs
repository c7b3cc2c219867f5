using UnityEngine;

/// <summary>
/// Aim marks of the mouse test controller (newcontroller).
/// </summary>
public class uiNEWcon : MonoBehaviour
{
	public static uiNEWcon instance;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public void setposAim(Vector3 pos, bool isshow)
	{
	}

	public void setmouseaim(Vector3 pos, bool isshow)
	{
	}
}
