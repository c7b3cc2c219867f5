using UnityEngine;

/// <summary>
/// 导弹池 of the NPCs' missiles.
/// </summary>
public class NPCmissilepool : MonoBehaviour
{
	public static NPCmissilepool instance;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public void RecycleMissile(missilemove mis)
	{
	}
}
