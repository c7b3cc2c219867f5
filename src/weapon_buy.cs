/// <summary>
/// Row of a weapon table in MenuDataController: the plane level needed to fit it.
/// </summary>
[System.Serializable]
public class weapon_buy
{
	public int planelevel;
}
