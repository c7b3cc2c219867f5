using UnityEngine;

/// <summary>
/// Map of one challenge: island, the two bases (-1 none), centre of the fight and player start.
/// </summary>
[System.Serializable]
public class GameChaInfo
{
	public int island = -1;
	public int jidi1id = -1;	//友方基地
	public int jidi2id = -1;	//敌方基地
	public Vector3 center;
	public PosRot start_pr = new PosRot();
}
