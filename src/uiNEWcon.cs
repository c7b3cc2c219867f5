using UnityEngine;

/// <summary>
/// Aim marks of the mouse test controller (newcontroller).
/// </summary>
public class uiNEWcon : MonoBehaviour
{
	public static uiNEWcon instance;

	public Transform posaim;	//机头前方的准星
	public Transform mouseaim;	//鼠标准星

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public void setposAim(Vector3 pos, bool isshow)
	{
		setaim(posaim, pos, isshow);
	}

	public void setmouseaim(Vector3 pos, bool isshow)
	{
		setaim(mouseaim, pos, isshow);
	}

	// Screen pixels from the screen centre, divided by ratioReltoUI, give UI units (as Joystick does).
	void setaim(Transform aim, Vector3 pos, bool isshow)
	{
		NGUITools.SetActive(aim.gameObject, isshow);
		aim.localPosition = new Vector3((pos.x - Screen.width * 0.5f) / GlobalInf.ratioReltoUI, (pos.y - Screen.height * 0.5f) / GlobalInf.ratioReltoUI, 0);
	}
}
