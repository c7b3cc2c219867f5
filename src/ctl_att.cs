/// <summary>
/// Flight handling of one player plane (see PlaneMoveController.initinfo).
/// </summary>
[System.Serializable]
public class ctl_att
{
	public float takeoffspeed;
	public float maxspeedlimit;
	public float maxspeed;
	public float accspeed;
	public float rotatex;
	public float rotatey;
	public float bodyz;
}
