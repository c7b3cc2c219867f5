using UnityEngine;

/// <summary>
/// Tracks the screen on top of the battle scene, the twin of MenuBackController.
/// </summary>
public class gamebackctl : MonoBehaviour
{
	public static gamebackctl instance;
	public GameUIState curstate;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public void ChangeGameUIstate(GameUIState state)
	{
	}

	public void BackGameUIstate()
	{
	}
}
