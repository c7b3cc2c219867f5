/// <summary>
/// Screen on top of the menu, tracked by MenuBackController.
/// </summary>
public enum MenuUIState
{
	mainui,
	loading,
	startui,
	garageui,
	upgradeui,
	showplaneui,
	confirm_buyplane,
	battleui,
	levelui,
	confirm_unlocklevel,
	challengeui,
	challinfo,
	rewardui,
	openboxui,
	boxinfo,
	getreward,
	ADReward,
	bonusui,
	chargeui,
	hitinfoui,
	showpieceui,
	getpiece,
	showjunxian,
	exitui,
	optionui,
	creditsui,
	sale1,
	sale2
}
