/// <summary>
/// 军衔经验: rank level and name, exp into the rank and needed for the next one.
/// </summary>
public struct expdata
{
	public int level;
	public string name;
	public int allexp;
	public int curexp;
	public int maxexp;
	public string nextname;
}
