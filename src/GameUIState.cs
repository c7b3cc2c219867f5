/// <summary>
/// Screen on top of the battle scene, tracked by gamebackctl.
/// </summary>
public enum GameUIState
{
	normal,
	rate,
	loading,
	pauseui,
	pausetdm,
	optionui,
	interui,
	pieceui,
	reliveui,
	resultui,
	rankui
}
