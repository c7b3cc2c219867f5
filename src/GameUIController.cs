using UnityEngine;

/// <summary>
/// Switchboard for the battle scene's screens, the twin of MenuUIController.
/// </summary>
public class GameUIController : MonoBehaviour
{
	public static GameUIController instance;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public void enable_optionui()
	{
	}

	public void disable_optionui()
	{
	}

	public void enable_inter()
	{
	}

	public void disable_pauseui_level()
	{
	}

	public void disable_pause_tdm()
	{
	}

	public void enable_pieceui(PieceData pd)
	{
	}

	public void enable_reliveui()
	{
	}

	public void enable_resultui_level(bool issuccess)
	{
	}

	public void enable_result_sur()
	{
	}

	public void enable_result_tdm()
	{
	}

	public void enable_result_dtb()
	{
	}

	public void enable_result_ffa()
	{
	}
}
