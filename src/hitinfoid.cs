/// <summary>
/// Which message hitinfoUI shows.
/// </summary>
public enum hitinfoid
{
	rank,
	battlelock,
	battlestar,
	levellock,
	challengetimes,
	challengelevel,
	garageweapon,
	boxnull,
	box_star,
	box_claim,
	ship_click
}
