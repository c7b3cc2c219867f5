/*
 * Drives the menu screens through the test Harness: each test resets saved preferences, starts the
 * game, then feeds it scripts of click, key and wait steps and checks the menu state, saved
 * counts, labels and the platform calls written to the log. Platform.SetPaidForTest decides
 * whether billing and restore answer as paid, and both the constructor and Dispose reset it to
 * unpaid so one test's setting cannot carry into the next. Scripts are plain strings whose steps
 * are joined by pipes and run in order.
 */
using System;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class MenuScreensTests : Harness, IDisposable
	{
		/// <summary>
		/// One press and release of Escape with short waits, kept as one pipe-separated script so
		/// Do runs it like any other step.
		/// </summary>
		const string Back = "key Escape|wait 0.1|keyup Escape|wait 0.1";

		public MenuScreensTests()
		{
			// Clears the first-run flag before a test starts the game; the guide test turns it
			// back on through saved data.
			GlobalInf.menuuifirst = false;
			Platform.SetPaidForTest(false);
		}

		void IDisposable.Dispose()
		{
			Platform.SetPaidForTest(false);
			// An explicit interface implementation cannot be reached by its simple name, so this
			// call goes to the harness's Dispose and does not recurse.
			Dispose();
		}

		// Saved data the game would have, then the start; the first-run guide is done unless asked for.
		void StartWith(params (string key, object value)[] keys)
		{
			// Reloading drops whatever an earlier test saved.
			PlayerPrefs.Reload();
			// Set before the given keys, so a test passing menufirst as 1 overrides this 0.
			PlayerPrefs.SetInt("menufirst", 0);
			foreach (var (key, value) in keys)
				if (value is int i) PlayerPrefs.SetInt(key, i); else PlayerPrefs.SetString(key, (string)value);
			PlayerPrefs.Save();
			Start();
			Run("wait 5");
		}

		/// <summary>
		/// Each argument is split on pipes and run as its own script, so Do("a|b", "c") runs two
		/// scripts in order.
		/// </summary>
		void Do(params string[] commands) { foreach (string c in commands) Run(c.Split('|')); }

		MenuUIState State { get { return MenuBackController.instance.curstate; } }
		MenuPlayerprefs Saved { get { return MenuPlayerprefs.instance; } }

		[Fact]
		public void FirstRunGuideLeadsFromTheMainScreenToTheFirstLevelAndIsNotShownAgain()
		{
			StartWith(("menufirst", 1));
			GuideUI guide = MenuUIController.instance.guideui;
			Assert.True(guide.gameObject.activeSelf);
			Assert.Equal("battlebtn", guide.curshow.name);
			Assert.StartsWith("Welcome to ", guide.hintlabel.text);
			Do(Back);
			Assert.Equal(MenuUIState.mainui, State);
			// home leaves the guide's screen as it is (back does nothing there) and returns
			Do("click battlebtn|wait 1");
			// The home click runs on a worker task bounded by ten seconds, so a hang fails the
			// assertion instead of stalling the suite.
			Assert.True(System.Threading.Tasks.Task.Run(() => Do("click homebtn")).Wait(10000));
			Assert.Equal(MenuUIState.battleui, State);
			Do("click btn1|wait 1|click 1-1|wait 1", "click startbtn");
			Assert.Contains("Platform.flurryEvent_guide_first(4)", log.ToString());
			Assert.False(GlobalInf.menuuifirst);
			Assert.Equal(0, PlayerPrefs.GetInt("menufirst"));
		}

		[Fact]
		public void TopBarVideoGivesTenDiamondsWithItsPopupThenCoolsDown()
		{
			StartWith();
			Do("click ADsBtn|wait 2");
			Assert.Contains("AmostApse.showAd(20)", log.ToString());
			// The saved diamonds start at 20, as the unpaid tests assert, so one video gives 20 +
			// 10 = 30.
			Assert.Equal(30, Saved.alldiamond);
			Assert.Equal("+10", GameObject.Find("PopupPanel/diamondlabel").GetComponent<UILabel>().text);
			// A countdown of just under five minutes prints as 04:5x.
			Assert.StartsWith("04:5", MenuUIController.instance.uplineui.countDownLabel.text);
		}

		[Fact]
		public void CornerAdOpensTheRewardPopupThatPaysOneDiamond()
		{
			StartWith();
			Do("click adbtn|wait 2");
			Assert.Equal(MenuUIState.ADReward, State);
			Assert.Equal("1", MenuUIController.instance.AdReward.getnumlabel.text);
			Do("click claimbtn|wait 2");
			// 20 + 1 = 21 diamonds, and the day's diamond ad count goes from 0 to 1.
			Assert.Equal((21, 1), (Saved.alldiamond, MenuPlayerprefs.DiamondAdTimes));
			Assert.Equal(MenuUIState.mainui, State);
		}

		[Fact]
		public void AfterSixDiamondsADayTheCornerAdPaysCoins()
		{
			// The date-keyed count and DiamondAdTimes of 5 make the next claim the sixth diamond
			// of the day.
			StartWith(("AdTimes" + DateTime.Now.ToShortDateString(), 1), ("DiamondAdTimes", 5));
			Do("click adbtn|wait 2", "click claimbtn|wait 2");
			// The sixth claim still pays a diamond, 20 to 21, with money unchanged at 200; the
			// next offer shows 100 and lifts money to 300.
			Assert.Equal((21, 200), (Saved.alldiamond, Saved.allmoney));
			Do("click adbtn|wait 2");
			Assert.Equal("100", MenuUIController.instance.AdReward.getnumlabel.text);
			Do("click claimbtn|wait 2");
			Assert.Equal((21, 300), (Saved.alldiamond, Saved.allmoney));
		}

		[Fact]
		public void ChargeScreenSellsThroughBillingWhichAnswersUnpaid()
		{
			StartWith();
			Do("click diamondbtn|wait 0.1");
			Assert.Equal(MenuUIState.chargeui, State);
			Assert.Equal("+60", MenuUIController.instance.chargeui.getlabels[0].text);
			Do("click buy0|wait 1");
			Assert.Contains("Platform.Billing(4)", log.ToString());
			Assert.Equal(20, Saved.alldiamond);
			Do("click ChargeUI/closebtn");
			Assert.Equal(MenuUIState.mainui, State);
		}

		[Fact]
		public void SalePackCountsDownFrom48HoursAndAnUnpaidBuyChangesNothing()
		{
			StartWith();
			Do("click salebtn|wait 1");
			Assert.Equal(MenuUIState.sale1, State);
			// Forty-eight hours less the second or so already waited prints as 47:59:5x.
			Assert.StartsWith("47:59:5", MenuUIController.instance.saleui1.timelabel.text);
			Do("click SaleUI/buybtn|wait 1");
			Assert.Contains("Platform.Billing(12)", log.ToString());
			Assert.Equal((0, 20, 1), (Saved.saleid, Saved.alldiamond, Saved.armourlock[1].islock));
		}

		[Fact]
		public void PaidSaleAnswerGivesThePackThroughForSaleGive()
		{
			StartWith();
			Platform.SetPaidForTest(true);
			Do("click salebtn|wait 1", "click SaleUI/buybtn|wait 1");
			Assert.Equal((2, 150, 6200, 90), (Saved.saleid, Saved.alldiamond, Saved.allmoney, Saved.allenergy));
			Assert.Equal((0, 0, 0), (Saved.armourlock[1].islock, Saved.longlock[1].islock, Saved.DS_Plane[2].islock));
			Assert.Equal(MenuUIState.mainui, State);
		}

		[Fact]
		public void RestoreGivesBothPacksBackOnlyWhenPaid()
		{
			StartWith();
			Do("click settingbtn|wait 1", "click restoreBtn|wait 1");
			Assert.Contains("Platform.Restore()", log.ToString());
			// Unpaid, restore leaves saleid at 0 and plane 5 locked; the paid retry below sets
			// saleid to 3 and unlocks items from both packs.
			Assert.Equal((0, 1), (Saved.saleid, Saved.DS_Plane[5].islock));
			Platform.SetPaidForTest(true);
			Do("click restoreBtn|wait 1");
			Assert.Equal((3, 0, 0), (Saved.saleid, Saved.DS_Plane[2].islock, Saved.DS_Plane[5].islock));
			Assert.Equal((0, 0), (Saved.misslock[0].islock, Saved.multiplelock[3].islock));
			Assert.Equal(MenuUIState.optionui, State);
		}

		[Fact]
		public void CreditsOpenFromTheOptionsAndCloseToTheMainScreen()
		{
			StartWith();
			Do("click settingbtn|wait 1", "click creditsbtn|wait 0.1");
			Assert.Equal(MenuUIState.creditsui, State);
			// Opening credits hides the options screen rather than stacking over it.
			Assert.False(MenuUIController.instance.optionui.gameObject.activeSelf);
			Do("click CreditsUI/closebtn");
			Assert.Equal(MenuUIState.mainui, State);
		}

		[Theory]
		[InlineData("click settingbtn", "optionUI")]
		[InlineData("click settingbtn|wait 1|click creditsbtn", "CreditsUI")]
		[InlineData("click moneybtn", "ChargeUI")]
		[InlineData("click salebtn", "SaleUI")]
		[InlineData("click junxianbtn", "JunxianUI")]
		public void BackFromAScreenEndsOnTheMainScreenAndBackThereAsksToExit(string open, string screen)
		{
			StartWith();
			Do(open + "|wait 1");
			Assert.NotNull(GameObject.Find(screen));
			Do(Back);
			Assert.Null(GameObject.Find(screen));
			Assert.Equal(MenuUIState.mainui, State);
			Do(Back);
			Assert.Equal(MenuUIState.exitui, State);
			Assert.Contains("Platform.ShowFullScreenSmall()", log.ToString());
			// Back on the exit dialog cancels it instead of quitting.
			Do(Back);
			Assert.Equal(MenuUIState.mainui, State);
			Assert.Null(GameObject.Find("ExitUI"));
		}

		[Fact]
		public void HomeBacksOutOfAScreenToTheMainScreenThenOpensTheStore()
		{
			StartWith();
			Do("click settingbtn|wait 1|click creditsbtn|wait 1", "click homebtn|wait 1");
			Assert.Null(GameObject.Find("CreditsUI"));
			// Home closes credits, falls back to the main screen and then opens the garage.
			Assert.Equal(MenuUIState.garageui, State);
		}

		[Fact]
		public void MoreGamesRatingAndNotificationsOnQuitAreHandedToThePlatform()
		{
			StartWith();
			Do("click moregamebtn");
			Assert.Contains("Platform.ShowMoreGames()", log.ToString());
			Assert.Equal(1, PlayerPrefs.GetInt("firstshowgame"));
			// Back from the main screen opens the exit dialog, whose rate and yes buttons are then
			// clicked.
			Do(Back, "click ratebtn", "click yesbtn");
			Assert.Contains("Platform.Rating()", log.ToString());
			// yes on the exit dialog ends the player, and its quit messages ran once
			Assert.False(Player.Game.Do("quit"));
			// Splitting the log on the message gives two parts only when it appears exactly once.
			Assert.Equal(2, log.ToString().Split("Platform.setNotification(4, 1, 0, \"" + Platform.notification[3] + "\")").Length);
		}
	}
}
