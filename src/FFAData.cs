using System;

/// <summary>
/// Free-for-all row: attribute of the enemy planes.
/// </summary>
[Serializable]
public class FFAData
{
	public int planeatt;
	public ChallengeData challdata = new ChallengeData();
	public GameChaInfo gcinfo = new GameChaInfo();
}
