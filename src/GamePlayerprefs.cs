using UnityEngine;

/// <summary>
/// Saves of the battle scene, the twin of MenuPlayerprefs.
/// </summary>
public class GamePlayerprefs : MonoBehaviour
{
	public static GamePlayerprefs instance;

	public int allexp;
	public int showrate;	//0: the rate prompt has not been shown

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public expdata GetExp()
	{
		return default(expdata);
	}

	public expdata GetExp(int exp)
	{
		return default(expdata);
	}

	public void add_exp(int num)
	{
	}

	public void add_money(int num)
	{
	}

	public void save_level_info(bool[] stars)
	{
	}

	public void readpiece()
	{
	}

	public void addpiece(int index, int num)
	{
	}

	public void readachievement()
	{
	}

	public void readdailytask()
	{
	}

	public void savedailytask(int index, int num)
	{
	}

	public void savefightinfo()
	{
	}

	public void saveLandachi()
	{
	}

	public void set_popsaleflag()
	{
	}

	public void setrate()
	{
	}
}
