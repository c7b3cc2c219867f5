/*
 * Checks the battle chapters, level start, challenge modes, achievements, daily tasks and daily
 * bonus by clicking through the menu and reading labels, the menu state, GlobalInf and the saved
 * keys. Saved here always marks the guide done, so each test starts on the main menu with only the
 * keys it lists added. Tests that call Start a second time check what survives a restart, and the
 * static today string builds the date keys the daily and challenge checks compare against.
 */
using System;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class LevelTests : Harness
	{
		/// <summary>
		/// Taken once when the class loads and used in the daily task and challenge keys so that
		/// they count as today.
		/// </summary>
		static readonly string today = DateTime.Now.ToShortDateString();

		// Saved data the game would have, written before the start; the guide is already done
		// (and no earlier test's guide is still marked as running, as in a fresh process).
		void Saved(params (string key, object value)[] keys)
		{
			GlobalInf.menuuifirst = false;
			PlayerPrefs.Reload();
			PlayerPrefs.SetInt("menufirst", 0);
			// Int values go through SetInt and anything else is cast to string, so a value of any
			// other type throws.
			foreach (var (key, value) in keys)
				if (value is int i) PlayerPrefs.SetInt(key, i); else PlayerPrefs.SetString(key, (string)value);
			PlayerPrefs.Save();
		}

		/// <summary>
		/// The hint popup's text, read wherever a click is refused.
		/// </summary>
		static string Hint() { return MenuUIController.instance.hitinfoui.hitinfolabel.text; }

		[Fact]
		public void BuyingAnIslandWithCoinsUnlocksThatIslandAndItStaysUnlockedAfterARestart()
		{
			// Chapter 2 needs 12 stars and costs 5000 coins; with 6000 coins the purchase leaves
			// 1000.
			Saved(("curlevel", 6), ("coin", 6000), ("biglevel0", 1000333));
			Start();
			Run("wait 5", "click battlebtn", "wait 0.1", "click btn2", "wait 0.1");
			BattleUI islands = MenuUIController.instance.battleui;
			Assert.Equal(MenuUIState.confirm_unlocklevel, MenuBackController.instance.curstate);
			Assert.Equal(("Require 12", "spend 5000"), (islands.reqlabel.text, islands.spendnumlabel.text));
			Run("click buybtn");
			Assert.Equal(1000, PlayerPrefs.GetInt("coin"));
			// The bought chapter is saved as 1000000 and shows 0 of 18 stars, while the third
			// chapter's key stays 0.
			Assert.Equal(1000000, PlayerPrefs.GetInt("biglevel1"));
			Assert.Equal(0, PlayerPrefs.GetInt("biglevel2"));
			Assert.Equal("0/18", islands.starlabels[1].text);
			Assert.Equal(MenuUIState.battleui, MenuBackController.instance.curstate);
			// the first chapter now offers the way on to the bought one
			Run("click btn1", "wait 0.1");
			// nextwi fully shown in chapter 1 is the way on to the bought chapter.
			Assert.Equal(1f, MenuUIController.instance.levelui.nextwi.alpha);
			Run("quit");

			// A second Start on the saved keys checks that the purchase persisted; clicking the
			// chapter now opens its level list at once.
			Start();
			Run("wait 5", "click battlebtn", "wait 0.1", "click btn2", "wait 0.1");
			Assert.Equal(MenuUIState.levelui, MenuBackController.instance.curstate);
			Assert.True(GameObject.Find("LevelUI(Clone)/chapter2").activeInHierarchy);
			// the way on to the locked third chapter is hidden and takes no touch
			Run("click LevelUI(Clone)/nextbtn", "wait 0.1");
			// chapter3 is never created, so the next button did not move on.
			Assert.Null(GameObject.Find("LevelUI(Clone)/chapter3"));
		}

		[Fact]
		public void ChapterSelectShowsEachLevelsStarsAndAStarBoxGivesItsRewardsOnce()
		{
			// The asserts tie 1333321 to 15 stars, the sum of the digits after its leading 1, with
			// the first level showing one star and the second two.
			Saved(("curlevel", 6), ("biglevel0", 1333321));
			Start();
			Run("wait 5", "click battlebtn", "wait 0.1", "click btn1", "wait 0.1");
			LevelUI chapters = MenuUIController.instance.levelui;
			Assert.Equal("15/18", chapters.biglevels[0].starlabel.text);
			Assert.Equal(new[] { true, false, false }, chapters.levelitems[0].startrueflag.ConvertAll(s => s.enabled).ToArray());
			Assert.Equal(new[] { true, true, false }, chapters.levelitems[1].startrueflag.ConvertAll(s => s.enabled).ToArray());
			// Chapter 2 is not bought, so its item is hidden.
			Assert.False(chapters.biglevels[1].gameObject.activeSelf);

			Run("click chapter1/boxonebtn", "wait 0.1");
			GetRewards got = MenuUIController.instance.getreward;
			Assert.Equal(MenuUIState.getreward, MenuBackController.instance.curstate);
			// The first box pays 500 coins, 200 to 700, and 5 energy, 30 to 35, and has no third
			// reward.
			Assert.Equal(("CZ_jinBi_02", "500"), (got.flagsp[0].spriteName, got.numlabels[0].text));
			Assert.False(got.itemobj[2].activeSelf);
			Assert.Equal((700, 35, 1), (PlayerPrefs.GetInt("coin"), PlayerPrefs.GetInt("energy"), PlayerPrefs.GetInt("levelbox0")));
			Run("click okbtn", "click chapter1/boxonebtn", "wait 0.1");
			Assert.Equal("You have received the rewards", Hint());
			Assert.Equal(700, PlayerPrefs.GetInt("coin"));
			// A second claim of the same box only shows the hint and pays nothing.
			Assert.Equal(MenuUIState.hitinfoui, MenuBackController.instance.curstate);
			Run("wait 2");
			// The hint closes itself after 2 s and returns to the chapter screen.
			Assert.Equal(MenuUIState.levelui, MenuBackController.instance.curstate);
		}

		[Fact]
		public void AChapterBoxCountsTheStarsOfItsOwnChapter()
		{
			// levelbox2 and levelbox3 are chapter 2's boxes, so chapter 1's full stars do not pay
			// chapter 2's second box.
			Saved(("curlevel", 7), ("biglevel0", 1333333), ("biglevel1", 1000333));
			Start();
			Run("wait 5", "click battlebtn", "wait 0.1", "click btn2", "wait 0.1", "click chapter2/boxtwobtn");
			Assert.Equal("Stars are not enough!", Hint());
			Assert.Equal(0, PlayerPrefs.GetInt("levelbox3"));
			Run("wait 2", "click chapter2/boxonebtn");
			Assert.Equal(1, PlayerPrefs.GetInt("levelbox2"));
			Assert.Equal(0, PlayerPrefs.GetInt("levelbox0"));
		}

		[Fact]
		public void StartingALevelSpendsItsEnergyShowsItsDropAndLoadsTheBattleThroughMidLoading()
		{
			// level 1-6 is index 5, and 101 in levelstar5 lights the first and third small stars.
			Saved(("curlevel", 6), ("levelstar5", 101));
			Start();
			Run("wait 5", "click battlebtn", "wait 0.1", "click btn1", "wait 0.1", "click 1-6", "wait 0.1");
			StartUI start = MenuUIController.instance.startui;
			Assert.Equal(MenuUIState.startui, MenuBackController.instance.curstate);
			Assert.Equal(("level1-6", "-5"), (start.titlename.text, start.energylabel.text));
			Assert.Equal((true, false, true), (start.smallstar[0].enabled, start.smallstar[1].enabled, start.smallstar[2].enabled));
			Assert.Equal((true, true, false), (start.bigstar[0].enabled, start.bigstar[1].enabled, start.bigstar[2].enabled));
			Assert.Equal(("GY_SP_3", false), (start.getpieceitem[0].pieceflag.spriteName, start.getobj[1].activeSelf));

			Run("click startbtn");
			// The start costs 5 of the default 30 energy, leaving 25.
			Assert.Equal(25, PlayerPrefs.GetInt("energy"));
			// CurrentLevel counts from zero, so level 1-6 is 5.
			Assert.Equal((TASKMODE.level, 5), (GlobalInf.gamemode, GlobalInf.CurrentLevel));
			Run("wait 0.1");
			// The battle goes through the MidLoading scene before Game.
			Assert.Equal("MidLoading", Application.loadedLevelName);
			Run("wait 5");
			Assert.Equal("Game", Application.loadedLevelName);
		}

		[Fact]
		public void ALevelStartIsRefusedWhenTheEnergyIsShort()
		{
			// 4 energy is below the 5 a level costs.
			Saved(("energy", 4));
			Start();
			Run("wait 5", "click battlebtn", "wait 0.1", "click btn1", "wait 0.1", "click 1-1", "wait 0.1", "click startbtn", "wait 0.5");
			Assert.Equal(4, PlayerPrefs.GetInt("energy"));
			Assert.Equal(MenuUIState.chargeui, MenuBackController.instance.curstate);
			// The charge screen offers the +30 energy pack and shows 4 of 30.
			Assert.Equal(("+30", "4/30"), (MenuUIController.instance.chargeui.getlabels[0].text, MenuUIController.instance.chargeui.energylabel.text));
			Assert.Equal("Menu", Application.loadedLevelName);
			// No level analytics event is logged for a refused start.
			Assert.DoesNotContain("flurryEvent_level", log.ToString());
		}

		[Fact]
		public void TheChallengeListShowsTriesAndInfoAndEachOfTheFourModesStarts()
		{
			// curlevel 18 unlocks the first two survival modes but not the third.
			Saved(("curlevel", 18));
			Start();
			Run("wait 5", "click challengebtn", "wait 0.1");
			ChallengeUI list = MenuUIController.instance.challengeui;
			Assert.Equal("Times: 3/3", list.challengeitem[0].timeslabel.text);
			Assert.Equal((false, false, true), (list.challengeitem[0].lockflags[0].enabled, list.challengeitem[0].lockflags[1].enabled, list.challengeitem[0].lockflags[2].enabled));
			Run("click teamdeathmatch/infobtn", "wait 0.1");
			Assert.Equal(MenuUIState.challinfo, MenuBackController.instance.curstate);
			Assert.Equal("Team Death Match", MenuUIController.instance.challinfoui.name_label.text);
			Run("key Escape", "wait 0.1", "keyup Escape", "wait 0.1");
			Assert.Equal(MenuUIState.challengeui, MenuBackController.instance.curstate);

			Run("click survival/mode1");
			// Survival is challenge id 6 in mode 1; the other three follow as 7, 8 and 9.
			Assert.Equal((TASKMODE.chanllenge, 6, 1), (GlobalInf.gamemode, GlobalInf.chanllengeid, GlobalInf.chanllenge_mode));
			// A start spends one of the 3 tries, stamps today's date and sets chalhint1.
			Assert.Equal((2, today, 1), (PlayerPrefs.GetInt("challengenum0"), PlayerPrefs.GetString("challengetime0"), PlayerPrefs.GetInt("chalhint1")));
			Run("wait 5");
			Assert.Equal("Game", Application.loadedLevelName);

			string[] others = { "teamdeathmatch", "defendbase", "freeforall" };
			for (int i = 0; i < 3; i++)
			{
				// Each mode gets its own Start, since the one before left the menu for the Game
				// scene.
				Start();
				Run("wait 5", "click challengebtn", "wait 0.1", "click " + others[i] + "/mode0");
				Assert.Equal((7 + i, 0), (GlobalInf.chanllengeid, GlobalInf.chanllenge_mode));
				Assert.Equal(2, PlayerPrefs.GetInt("challengenum" + (i + 1)));
			}
		}

		[Fact]
		public void AChallengeHasThreeTriesADayAndALockedModeDoesNotStart()
		{
			// Survival has no tries left today, while team death match's 0 sits under another
			// date, so it counts as a new day with 3 tries.
			Saved(("curlevel", 6), ("challengenum0", 0), ("challengetime0", today), ("challengenum1", 0), ("challengetime1", "1/1/2000"));
			Start();
			Run("wait 5", "click challengebtn", "wait 0.1");
			ChallengeUI list = MenuUIController.instance.challengeui;
			Assert.Equal(("Times: 0/3", "Times: 3/3"), (list.challengeitem[0].timeslabel.text, list.challengeitem[1].timeslabel.text));
			// Mode 1 is locked at curlevel 6, and the lock hint shows even though no tries are
			// left either.
			Run("click survival/mode1");
			Assert.Equal("Pass the required level in battle mode to unlock.", Hint());
			Run("wait 2", "click survival/mode0");
			Assert.Equal("Please wait, you don't have times.", Hint());
			Run("wait 2");
			// Neither refusal loads a scene or spends a try.
			Assert.Equal(("Menu", 0), (Application.loadedLevelName, PlayerPrefs.GetInt("challengenum0")));
			Run("click teamdeathmatch/mode0");
			Assert.Equal((TASKMODE.chanllenge, 7), (GlobalInf.gamemode, GlobalInf.chanllengeid));
			// The new day resets the count to 3 and the start leaves 2 with today's date.
			Assert.Equal((2, today), (PlayerPrefs.GetInt("challengenum1"), PlayerPrefs.GetString("challengetime1")));
		}

		[Fact]
		public void AchievementsAndDailyTasksShowTheirProgressAndAreClaimedOnce()
		{
			// Two fighters owned completes the first stage of achievement 2, and daily task 4 is
			// done under today's key.
			Saved(("item_achi2", 2), ("daytasktime" + today, 1), ("daytask4", 1));
			Start();
			Run("wait 5");
			RewardUI rewards = MenuUIController.instance.rewardui;
			Assert.True(rewards.achihint.enabled && rewards.dailyhint.enabled);
			Run("click rewardbtn", "wait 0.1");
			Assert.Equal("Own 2 fighters  2/2  star 0/3", rewards.achiui.infolabels[2].text);
			Run("click achi2/claim");
			// The claim pays 1000, coins 200 to 1200, and moves the achievement on to its 5
			// fighter stage.
			Assert.Equal((1200, 1), (PlayerPrefs.GetInt("coin"), PlayerPrefs.GetInt("star_achi2")));
			Assert.Equal("Own 5 fighters  2/5  star 1/3", rewards.achiui.infolabels[2].text);
			Assert.False(rewards.achiui.claimbtns[2].gameObject.activeSelf);

			Run("click dailybtn", "wait 0.1", "click daily4/claim");
			// The task pays 5 energy, 30 to 35, and is marked -1 as claimed.
			Assert.Equal((35, -1), (PlayerPrefs.GetInt("energy"), PlayerPrefs.GetInt("daytask4")));
			Assert.Equal("Open 1 box  done", rewards.dailyui.infolabels[4].text);
			Run("click daily4/claim");
			// The claim button is gone, so the click finds no object and the energy stays at 35.
			Assert.Contains("no active object named daily4/claim", log.ToString());
			Assert.Equal(35, PlayerPrefs.GetInt("energy"));
		}

		[Fact]
		public void TheAllTasksRewardIsGivenOnceAlthoughTheDoneCountIsRecountedAfterEachClaim()
		{
			// Tasks 1 to 6 are all complete, so task 0, the all tasks reward, can be claimed.
			Saved(("daytasktime" + today, 1), ("daytask1", 3), ("daytask2", 2), ("daytask3", 3), ("daytask4", 1), ("daytask5", 20), ("daytask6", 600));
			Start();
			Run("wait 5", "click rewardbtn", "wait 0.1", "click dailybtn", "wait 0.1", "click daily0/claim");
			// It pays 20 diamonds, 20 to 40, and is marked -1.
			Assert.Equal((40, -1), (PlayerPrefs.GetInt("diamond"), PlayerPrefs.GetInt("daytask0")));
			Run("click daily1/claim");
			// Claiming task 1 recounts the done tasks, but task 0 stays -1 and pays nothing more.
			Assert.Equal(-1, MenuPlayerprefs.instance.daytask_item[0]);
			Assert.False(MenuUIController.instance.rewardui.dailyui.claimbtns[0].gameObject.activeSelf);
			Assert.Equal(40, PlayerPrefs.GetInt("diamond"));
		}

		[Fact]
		public void TheDailyBonusIsGivenOnceADayAndTheFirstOneAddsTheMultipleMissile()
		{
			// No keys besides the skipped guide, so the bonus is on day 1 and is the first one.
			Saved();
			Start();
			Run("wait 5", "click dailybtn", "wait 0.1");
			DailyBonusUI bonus = MenuUIController.instance.dailybonusui;
			Assert.Equal(MenuUIState.bonusui, MenuBackController.instance.curstate);
			Assert.Equal(("Day 1", "500"), (bonus.daylabel.text, bonus.numlabel.text));
			Assert.True(bonus.firstobj.activeSelf);
			Run("click DailyBonusUI/claimbtn");
			// Day 1 pays 500 coins, unlocks multiplelock1 by setting it to 0, and clears
			// bonusfirst.
			Assert.Equal((700, 0, 0), (PlayerPrefs.GetInt("coin"), PlayerPrefs.GetInt("multiplelock1"), PlayerPrefs.GetInt("bonusfirst")));
			Assert.False(MenuUIController.instance.mainui.dailyhint.enabled);
			Assert.Equal(MenuUIState.mainui, MenuBackController.instance.curstate);
			Run("quit");

			Start();
			Run("wait 5", "click dailybtn", "wait 0.1", "click DailyBonusUI/claimbtn");
			// After a restart on the same day the screen only says to come back tomorrow and pays
			// nothing.
			Assert.Equal("Come back tomorrow", MenuUIController.instance.dailybonusui.daylabel.text);
			Assert.Equal(700, PlayerPrefs.GetInt("coin"));
		}
	}
}
