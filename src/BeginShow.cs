/// <summary>
/// Screen MenuUIController.firstshow opens when the menu scene starts.
/// </summary>
public enum BeginShow
{
	main,
	level,
	level_energy,
	challenge,
	garage
}
