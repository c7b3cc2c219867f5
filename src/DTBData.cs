using System;
using System.Collections.Generic;

/// <summary>
/// Defend-the-base row: plane attribute, building and ship attributes (by building/ship ID).
/// </summary>
[Serializable]
public class DTBData
{
	public int planeatt;
	public List<int> buildatt = new List<int>();
	public List<int> shipatt = new List<int>();
	public ChallengeData challdata = new ChallengeData();
	public GameChaInfo gcinfo = new GameChaInfo();
}
