/// <summary>
/// 操控方式, saved as "controltype": 0 the on-screen stick and buttons, 1 device tilt.
/// </summary>
public enum PLANECTRLTYPE
{
	BUTTON = 0,
	GRAVITY = 1
}
