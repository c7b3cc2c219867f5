/*
 * Drives the menu's garage, upgrade, box and piece screens through scripted clicks, waits and key
 * presses, then checks the widgets on screen and the PlayerPrefs keys the game wrote. Each test
 * first writes its own keys with Saved and then calls Start, so what it sees comes only from those
 * keys and the game's defaults. The screen in use is read through State, from the back
 * controller's current state, and Count counts matches in the log, which is how the ad calls are
 * checked.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class GarageTests : Harness
	{
		// Saved data the game would have, written before the start.
		void Saved(params (string key, int value)[] keys)
		{
			PlayerPrefs.Reload();
			// Each pair is written as an int and the set is saved before Start, so keys not listed
			// fall back to the defaults the game passes when reading them.
			foreach (var (key, value) in keys) PlayerPrefs.SetInt(key, value);
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Read afresh from the back controller singleton on each access, so an assert sees the
		/// state left by the last Run.
		/// </summary>
		static MenuUIState State { get { return MenuBackController.instance.curstate; } }

		/// <summary>
		/// Regex.Escape makes the text match literally, so the parentheses in a call such as
		/// showAd(22) are not read as a regex group; matches are counted over the whole log so far.
		/// </summary>
		int Count(string text) { return Regex.Matches(log.ToString(), Regex.Escape(text)).Count; }

		[Fact]
		public void AfterTheFirstGameTheGarageGuidesToTheUpgradeScreenOnce()
		{
			// A menufirst of 2 puts the guide at its garage step; the test ends with it at 0, the
			// value the other tests save to skip the guide.
			Saved(("menufirst", 2));
			Start();
			Run("wait 5", "click storebtn", "wait 1");
			GuideUI guide = MenuUIController.instance.guideui;
			Assert.True(guide.gameObject.activeInHierarchy);
			Assert.StartsWith("You can change fighters here.", guide.hintlabel.text);
			Run("click upgradebtn", "wait 0.5", "click bgbtn");
			Assert.False(guide.gameObject.activeInHierarchy);
			// The default of 1 would only show for a missing key, so 0 proves the guide wrote its
			// finished value.
			Assert.Equal(0, PlayerPrefs.GetInt("menufirst", 1));
			// back in the garage the upgrade button is still there, and it no longer moves the guide on
			Run("keyup Escape", "wait 0.5", "click upgradebtn", "wait 0.5");
			// Comparing a tuple lets one assert report the state and the guide step together; the
			// step staying at 2 shows the second visit did nothing to it.
			Assert.Equal((MenuUIState.upgradeui, 2), (State, guide.curstepindex));
		}

		[Fact]
		public void TheGarageShowsThePlaneIn3DAndBuysItWithCoinsWhenTheRankAllows()
		{
			// 200 experience is rank enough for plane 1, and 9000 coins cover its price, which the
			// asserts below show is 8000.
			Saved(("menufirst", 0), ("exp", 200), ("coin", 9000));
			Start();
			Run("wait 5", "click storebtn", "wait 1");
			Assert.True(MenuUIController.instance.jikuobj.activeInHierarchy);
			Assert.NotNull(GameObject.Find("F4(Clone)"));
			// a drag on the show area opens the plane view; once its intro has played, the finger turns the camera round the stand
			Transform pivot = MenuUIController.instance.jikucam.m_trans;
			// The first drag only opens the view and its intro plays during the 1.2 s wait, so the
			// rotation is sampled after that.
			Run("press showArea", "drag showArea 40 0", "wait 1.2");
			Quaternion before = pivot.localRotation;
			Run("drag showArea 40 0", "wait 0.1", "release showArea", "click backshowbtn");
			// The second drag must turn the pivot by at least 5 degrees and no more than 90.
			Assert.InRange(Quaternion.Angle(before, pivot.localRotation), 5f, 90f);
			Run("click item1", "click buybtn");
			Assert.Equal(MenuUIState.confirm_buyplane, State);
			// back while the dialog closes leaves it once
			Run("click closebtn", "keyup Escape", "wait 1");
			Assert.Equal(MenuUIState.garageui, State);
			Run("click buybtn", "click okbtn", "wait 0.5");
			GarageUI garage = MenuUIController.instance.garageui;
			Assert.Equal(MenuUIState.garageui, State);
			// 9000 less the remaining 1000 shows plane 1 cost 8000; planelock1 of 0 marks it
			// unlocked and startplane 1 makes it the plane flown.
			Assert.Equal((1000, 0, 1), (PlayerPrefs.GetInt("coin"), PlayerPrefs.GetInt("planelock1"), PlayerPrefs.GetInt("startplane")));
			// The buy panel fades out and the upgrade panel fades in, since plane 1 is now owned.
			Assert.Equal((0f, 1f), (garage.buywi.alpha, garage.upgradewi.alpha));
			Assert.False(garage.planelock[1].enabled);
			// The stand now shows plane 1's model in place of the F-4.
			Assert.NotNull(GameObject.Find("JAS39(Clone)"));
		}

		[Fact]
		public void BelowTheRankTheBuyButtonOnlyNamesTheRankNeeded()
		{
			// No exp key is saved, so the player holds the lowest rank.
			Saved(("menufirst", 0), ("coin", 9000));
			Start();
			// the rank button names the rank of the plane shown
			Run("wait 5", "click storebtn", "wait 1", "click needrankbtn");
			Assert.Equal("\"Airman Basic\" rank required.", MenuUIController.instance.hitinfoui.hitinfolabel.text);
			// a screen opened over the hint takes its place, so back still leads out of it after the hint
			Run("click upgradebtn", "wait 3", "keyup Escape", "wait 0.5");
			Assert.Equal(MenuUIState.garageui, State);
			Run("click item1", "click buybtn");
			Assert.Equal(MenuUIState.hitinfoui, State);
			Assert.Equal("\"Airman\" rank required.", MenuUIController.instance.hitinfoui.hitinfolabel.text);
			// GetInt with a default of 1 reads 1 both for a missing key and for the locked value,
			// so this checks that nothing unlocked plane 1 and no coins were taken.
			Assert.Equal((9000, 1), (PlayerPrefs.GetInt("coin"), PlayerPrefs.GetInt("planelock1", 1)));
		}

		[Fact]
		public void APriceThatCantBePaidOpensTheChargeScreenAndPiecesBuyAPlane()
		{
			// Coins are 1 short of plane 1's 8000, the diamonds fall short for plane 2, and 10
			// pieces of plane 3 are enough to unlock it.
			Saved(("menufirst", 0), ("exp", 3000), ("coin", 7999), ("diamond", 119), ("piecenum3", 10));
			Start();
			Run("wait 5", "click storebtn", "wait 1", "click item1", "click buybtn", "click okbtn");
			ChargeUI charge = MenuUIController.instance.chargeui;
			Assert.Equal(MenuUIState.chargeui, State);
			// A coin shortfall opens the charge screen with the +2000 pack first.
			Assert.Equal("+2000", charge.getlabels[0].text);
			// ChargeUI/closebtn is given as a path because more than one screen has a closebtn.
			Run("wait 0.1", "click ChargeUI/closebtn", "click item2", "click buybtn", "click okbtn");
			Assert.Equal(MenuUIState.chargeui, State);
			// A diamond shortfall offers the +60 pack instead.
			Assert.Equal("+60", charge.getlabels[0].text);
			Assert.Equal((7999, 119, 1, 1), (PlayerPrefs.GetInt("coin"), PlayerPrefs.GetInt("diamond"), PlayerPrefs.GetInt("planelock1", 1), PlayerPrefs.GetInt("planelock2", 1)));
			Run("wait 0.1", "click ChargeUI/closebtn", "click item3", "click buybtn", "click okbtn");
			Assert.Equal(MenuUIState.garageui, State);
			// Unlocking by pieces uses all 10, sets planelock3 to 0 and pieceflag3 to 1.
			Assert.Equal((0, 0, 1), (PlayerPrefs.GetInt("planelock3"), PlayerPrefs.GetInt("piecenum3"), PlayerPrefs.GetInt("pieceflag3")));
		}

		[Fact]
		public void VideosUnlockPlanes1And2ThenPayTheDailyRewardThreeTimes()
		{
			// With these saved watch counts, one click on each plane's ad button is enough for an
			// unlock.
			Saved(("menufirst", 0), ("Plane2TotelWatchVideoTimes", 3), ("Plane3TotelWatchVideoTimes", 6));
			Start();
			Run("wait 5", "click storebtn", "wait 1", "click adPlane1", "wait 1.5");
			// planelock2 still reads 1 through its default, so the first video unlocked only plane
			// 1.
			Assert.Equal((0, 1), (PlayerPrefs.GetInt("planelock1"), PlayerPrefs.GetInt("planelock2", 1)));
			Run("click adPlane2", "wait 1.5");
			Assert.Equal(0, PlayerPrefs.GetInt("planelock2"));
			// The garage moves to the plane just unlocked, named Su-34.
			Assert.Equal("Su-34", MenuUIController.instance.garageui.planenamelabel.text);
			for (int i = 0; i < 3; i++) Run("click adGem", "wait 1.5");
			// Three gem videos take coins from 200 to 3200 and diamonds from 20 to 50, the last
			// popup showing +10.
			Assert.Equal((3200, 50), (PlayerPrefs.GetInt("coin"), PlayerPrefs.GetInt("diamond")));
			Assert.Equal("+10", MenuUIController.instance.popUp.diamondlabel.text);
			Run("click adGem", "wait 1.5");
			// The showAd(22) count and the unchanged coins check that the fourth gem click, past
			// the three a day, paid nothing.
			Assert.Equal(5, Count("showAd(22)"));
			Assert.Equal(3200, PlayerPrefs.GetInt("coin"));
		}

		[Fact]
		public void UpgradingUnlockingAndEquippingWeaponsAreSaved()
		{
			// planelock1 0 owns plane 1, and 2000 coins pay the armour upgrade, the Mk2 unlock and
			// Mk2's first level.
			Saved(("menufirst", 0), ("exp", 200), ("coin", 2000), ("planelock1", 0));
			Start();
			Run("wait 5", "click storebtn", "wait 1", "click item1", "click upgradebtn", "wait 0.5");
			Assert.Equal(MenuUIState.upgradeui, State);
			WeaponItem armour = MenuUIController.instance.upgradeui.weaponitem[0];
			// The first armour starts at level 0 of 5 with a 100 coin upgrade.
			Assert.Equal(("Armour Mk1", "Lv.0/5", "100"), (armour.namelabel.text, armour.levellabel.text, armour.pricelabel.text));
			// Upgrade Mk1, select Mk2, unlock it with the same button, then equip it.
			Run("click upgradebtn", "click armour1", "click upgradebtn", "click equipbtn");
			Assert.Equal((1, 0, 0), (PlayerPrefs.GetInt("armourlockcurlv0"), PlayerPrefs.GetInt("armourlock1"), PlayerPrefs.GetInt("armourlockcurlv1")));
			// 2000 less the 100 upgrade leaves 1900, so the Mk2 unlock took 1500 to reach 400.
			Assert.Equal((400, 1), (PlayerPrefs.GetInt("coin"), PlayerPrefs.GetInt("armourtype1")));
			Assert.Equal("Armour Mk2 Lv.0", armour.itemlabel[1].text);
			Assert.Equal("QH_zhuangBei", armour.itemflag[1].spriteName);
			Run("click upgradebtn");
			// Mk2's first level costs 200, taking coins from 400 to 200.
			Assert.Equal((1, 200), (PlayerPrefs.GetInt("armourlockcurlv1"), PlayerPrefs.GetInt("coin")));
			// The upgrades also advance the achievement counters item_achi3 and item_achi4 and
			// daily task 3.
			Assert.Equal((2, 3, 2), (PlayerPrefs.GetInt("item_achi3"), PlayerPrefs.GetInt("item_achi4"), PlayerPrefs.GetInt("daytask3")));
			Run("click tab1", "wait 0.1", "click gun1", "click upgradebtn");
			Assert.Equal(MenuUIState.chargeui, State);
			// With 200 coins left the gun's price cannot be paid, so the charge screen opens and
			// gunlock1 keeps its locked reading.
			Assert.Equal(1, PlayerPrefs.GetInt("gunlock1", 1));
		}

		[Fact]
		public void AWeaponBoughtBeforeTheMenuReadsItsHintsAddsToTheSavedAchievementCount()
		{
			// item_achi3 starts at 5, so an added count can be told apart from one rewritten from
			// zero.
			Saved(("menufirst", 0), ("exp", 200), ("coin", 2000), ("item_achi3", 5));
			Start();
			// the menu opens on the level list, as after "next"; the store is opened back on the main menu before its hints read the achievements
			MenuUIController.beginshow = BeginShow.level;
			Run("wait 5", "click backbtn", "wait 0.1", "click backbtn", "wait 0.1", "click storebtn", "wait 1", "click item1", "click upgradebtn", "wait 0.5");
			Run("click upgradebtn", "click armour1", "click upgradebtn");
			// The unlock adds one to the saved 5 rather than replacing it.
			Assert.Equal(6, PlayerPrefs.GetInt("item_achi3"));
		}

		[Fact]
		public void WeaponsStopAtTheirMaximumLevelAndFitOnlyPlanesThatCarryThem()
		{
			// Armour Mk1 is at its top level 5, Mk2 and multiple missile 0 are unlocked, and 9000
			// coins would pay any upgrade.
			Saved(("menufirst", 0), ("coin", 9000), ("armourlock1", 0), ("armourlockcurlv0", 5), ("multiplelock0", 0));
			Start();
			Run("wait 5", "click storebtn", "wait 1", "click upgradebtn", "wait 0.5", "click upgradebtn");
			WeaponItem armour = MenuUIController.instance.upgradeui.weaponitem[0];
			Assert.Equal(("Lv.5/5", "Max"), (armour.levellabel.text, armour.upgradelabel.text));
			// An upgrade click at the maximum changes neither the level nor the coins.
			Assert.Equal((5, 9000), (PlayerPrefs.GetInt("armourlockcurlv0"), PlayerPrefs.GetInt("coin")));
			Run("click armour1", "click equipbtn");
			// Mk2 needs the plane at level 2, so the equip is refused with a hint.
			Assert.Equal("Fighter level 2 required.", armour.hintlabel.text);
			Run("click tab3", "wait 0.1", "click multiple0", "click equipbtn");
			Assert.Equal("\"F-4 Phantom\" can't carry it.", MenuUIController.instance.upgradeui.weaponitem[3].hintlabel.text);
			// The F-4 keeps armour type 0 and its multiple missile slot at -1, none fitted.
			Assert.Equal((0, -1), (MenuPlayerprefs.instance.DS_Plane[0].armourtype, MenuPlayerprefs.instance.DS_Plane[0].multipletype));
			// Neither refusal leaves the upgrade screen.
			Assert.Equal(MenuUIState.upgradeui, State);
		}

		[Fact]
		public void BoxesAreBoughtWonByVideoOpenedAllAtOnceAndExplained()
		{
			// 140 diamonds buy one, five and ten boxes, 16 in all, and leave nothing.
			Saved(("menufirst", 0), ("diamond", 140));
			Start();
			Run("wait 5", "click boxbtn", "wait 0.5", "click buyonebtn", "click buyfivebtn", "click buytenbtn");
			Assert.Equal((0, 16), (PlayerPrefs.GetInt("diamond"), PlayerPrefs.GetInt("haveboxnum")));
			BoxUI box = MenuUIController.instance.rewardui.boxui;
			// the count follows the box's flight to the tab
			Run("wait 1");
			Assert.Equal("16", box.shownumlabel.text);
			// Two video clicks give only one box and one ad call, because the second click lands
			// during the cooldown.
			Run("click videobtn", "wait 1.5", "click videobtn", "wait 1.5");
			Assert.Equal(17, PlayerPrefs.GetInt("haveboxnum"));
			Assert.Equal(1, Count("showAd(21)"));
			// The countdown reads 04:50 to 04:59, just after it started.
			Assert.Matches("^04:5[0-9]$", box.countDownLabel.text);
			// The video button takes no touches while the countdown runs.
			Assert.False(box.adSprite.collider.enabled);
			Run("click openallbtn", "wait 1");
			Assert.Equal(MenuUIState.openboxui, State);
			Assert.True(box.openboxui.gameObject.activeInHierarchy);
			// Opening all clears the stock and adds the 17 to the opened total and to achievement
			// 9.
			Assert.Equal((0, 17, 17), (PlayerPrefs.GetInt("haveboxnum"), PlayerPrefs.GetInt("allopenboxnum"), PlayerPrefs.GetInt("item_achi9")));
			Run("key Escape", "wait 0.1", "keyup Escape", "wait 0.1");
			// Escape does not leave the open box screen; only its ok button does.
			Assert.Equal(MenuUIState.openboxui, State);
			Run("click boxokbtn", "click helpbtn", "wait 0.1");
			Assert.Equal(MenuUIState.boxinfo, State);
			Assert.StartsWith("Diamonds 1-3\nCoins 100-500\nEnergy 1-5\nPieces:", MenuUIController.instance.boxinfoui.infolabel.text);
			Run("click boxinfoUI/closebtn");
			// Closing the info returns to the reward screen, not to the main menu.
			Assert.Equal(MenuUIState.rewardui, State);
		}

		[Fact]
		public void OpeningGrantsWhatTheBoxScreenShowsAndEveryTenthBoxAPiece()
		{
			// One box to open with eight already opened; the asserts show this opening yields
			// exactly one piece.
			Saved(("menufirst", 0), ("haveboxnum", 1), ("allopenboxnum", 8));
			Start();
			Run("wait 5", "click boxbtn", "wait 0.5", "click openallbtn", "wait 1");
			BoxUI box = MenuUIController.instance.rewardui.boxui;
			string[] keys = { "diamond", "coin", "energy" };
			// 200 coins, 20 diamonds and 30 energy are what a fresh save starts with, as the top
			// bar test also shows.
			int[] start = { 20, 200, 30 };
			for (int k = 0; k < 3; k++)
			{
				int got = PlayerPrefs.GetInt(keys[k]) - start[k];
				// Each fixed reward slot is visible only when that resource grew, and then its
				// label shows the gain.
				Assert.Equal(got > 0 ? 1f : 0f, box.fixitem[k].alpha);
				if (got > 0) Assert.Equal("" + got, box.fixlabel[k].text);
			}
			int pieces = 0;
			for (int i = 0; i < 10; i++)
			{
				int n = PlayerPrefs.GetInt("piecenum" + i);
				pieces += n;
				// The same rule holds for each piece slot, shown only with a nonzero count.
				Assert.Equal(n > 0 ? 1f : 0f, box.pieceitemwi[i].alpha);
				if (n > 0) Assert.Equal("" + n, box.pieceitem[i].piecenumlabel.text);
			}
			Assert.Equal(1, pieces);
		}

		[Fact]
		public void PiecesAlreadyUsedNeverComeOutOfABox()
		{
			// Pieces 3, 6 and 9 are marked used, as unlocking plane 3 by pieces marks pieceflag3.
			Saved(("menufirst", 0), ("haveboxnum", 20), ("pieceflag3", 1), ("pieceflag6", 1), ("pieceflag9", 1));
			Start();
			Run("wait 5", "click boxbtn", "wait 0.5", "click openallbtn", "wait 1");
			// Twenty boxes pass the tenth box yet give no piece of any index.
			for (int i = 0; i < 10; i++) Assert.Equal(0, PlayerPrefs.GetInt("piecenum" + i));
			Assert.Equal(20, PlayerPrefs.GetInt("allopenboxnum"));
		}

		[Fact]
		public void NoBoxToOpenGivesAHintAndNoDiamondsOpensTheChargeScreen()
		{
			// 9 diamonds is below the price of one box.
			Saved(("menufirst", 0), ("diamond", 9));
			Start();
			Run("wait 5", "click boxbtn", "wait 0.5", "click openallbtn");
			Assert.Equal(MenuUIState.hitinfoui, State);
			Assert.Equal("Please buy one box.", MenuUIController.instance.hitinfoui.hitinfolabel.text);
			// The hint closes itself after 2 s, so the next click reaches the box screen.
			Run("wait 2", "click buyonebtn");
			Assert.Equal(MenuUIState.chargeui, State);
			Assert.Equal("+60", MenuUIController.instance.chargeui.getlabels[0].text);
			// The refused purchase leaves the diamonds and the box count untouched.
			Assert.Equal((9, 0), (PlayerPrefs.GetInt("diamond"), PlayerPrefs.GetInt("haveboxnum")));
		}

		[Fact]
		public void APieceShowsItsDetailAndWhereToGetItWithAJumpThere()
		{
			// 4 pieces are too few to unlock plane 3, so the buy opens the piece screen instead.
			Saved(("menufirst", 0), ("exp", 3000), ("piecenum3", 4));
			Start();
			Run("wait 5", "click storebtn", "wait 1", "click item3", "click buybtn", "click okbtn", "wait 0.5");
			GetPieceUI get = MenuUIController.instance.getpieceui;
			Assert.Equal(MenuUIState.getpiece, State);
			// No pieces are spent.
			Assert.Equal(4, PlayerPrefs.GetInt("piecenum3"));
			Assert.Equal(("\"Mirage 2000\" piece", "4"), (get.namelabel.text, get.pieceitem.piecenumlabel.text));
			string[] ways = { "Level 1-6", "Level 4-6", "Level 7-6", "Survival", "Team Death Match", "Free For All", "Box" };
			// The first seven sources are named in order, and the eighth button is hidden.
			for (int i = 0; i < ways.Length; i++) Assert.Equal(ways[i], get.waylabel[i].text);
			Assert.False(get.waybtn[7].gameObject.activeSelf);
			Run("click pieceitem", "wait 0.5");
			Assert.Equal(MenuUIState.showpieceui, State);
			Assert.Equal("One piece is used to unlock \"Mirage 2000\"", MenuUIController.instance.showpieceui.infolabel.text);
			// Escape leaves the piece detail for the piece screen; way1 only shows a hint.
			Run("key Escape", "wait 0.1", "keyup Escape", "wait 0.1", "click way1");
			Assert.Equal(MenuUIState.hitinfoui, State);
			Run("wait 2", "click way6", "wait 0.5");
			Assert.Equal(MenuUIState.rewardui, State);
			// The box source closes the garage and opens the box tab of the reward screen.
			Assert.False(MenuUIController.instance.garageui.gameObject.activeSelf);
			Assert.True(MenuUIController.instance.rewardui.boxui.gameObject.activeInHierarchy);
			Run("key Escape", "wait 0.1", "keyup Escape", "wait 0.1");
			// Back from there goes to the main menu, not to the garage it came from.
			Assert.Equal(MenuUIState.mainui, State);
		}
	}
}
