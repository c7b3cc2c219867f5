/*
 * Checks the data the menu loads and saves: the loading screen, top bar values, the start plane
 * and the battle stats built from it, rank from experience, energy refill over time, and options.
 * Saved writes int or string keys before Start, and SecondsAgo builds the tick timestamp that
 * energy refill is measured from.
 */
using System;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class MenuDataTests : Harness
	{
		// Saved data the game would have, written before the start.
		void Saved(params (string key, object value)[] keys)
		{
			PlayerPrefs.Reload();
			foreach (var (key, value) in keys)
				if (value is int i) PlayerPrefs.SetInt(key, i); else PlayerPrefs.SetString(key, (string)value);
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Current ticks less s seconds of ticks, as a decimal string; SecondsAgo(0) is the current
		/// moment.
		/// </summary>
		static string SecondsAgo(int s) { return (DateTime.Now.Ticks - s * TimeSpan.TicksPerSecond).ToString(); }

		[Fact]
		public void LaunchFillsTheLoadingScreenThenShowsTheMainScreenAndTopBar()
		{
			Start();
			Run("wait 1");
			MenuLoad load = MenuUIController.instance.menuload;
			Assert.True(load.gameObject.activeSelf);
			Assert.StartsWith("Tips:", load.tipslabel.text);
			Assert.NotEqual("100%", load.percentlabel.text);
			Run("wait 4");
			Assert.False(load.gameObject.activeSelf);
			Assert.Equal(MenuUIState.mainui, MenuBackController.instance.curstate);
			UplineUI top = MenuUIController.instance.uplineui;
			Assert.True(top.gameObject.activeInHierarchy);
			// A fresh save starts with 200 coins, 20 diamonds and 30 of 30 energy.
			Assert.Equal(("200", "20", "30/30"), (top.moneylabel.text, top.diamondlabel.text, top.energylabel.text));
			Assert.Equal("Airman Basic", MenuUIController.instance.mainui.currankname.text);
			Assert.Equal("F-4 Phantom", MenuUIController.instance.mainui.planenamelabel.text);
		}

		[Fact]
		public void ThePickedStartPlaneIsSavedAndArmsTheBattle()
		{
			// Plane 2 is owned and gun 0 is at level 3.
			Saved(("menufirst", 0), ("planelock2", 0), ("gunlockcurlv0", 3));
			Start();
			// One nextbtn reaches plane 2, past locked plane 1, and challengebtn then leaves with
			// it picked.
			Run("wait 5", "click nextbtn", "click challengebtn");
			Assert.Equal(2, PlayerPrefs.GetInt("startplane"));
			PlayerAtt att = GlobalInf.CurPlayerAtt;
			Assert.Equal(2, att.planeindex);
			Assert.Equal((1400, 10), (att.curheal.maxhp, att.curheal.def));
			Assert.Equal((26, 10, 60), (att.curweapon.machgun, att.curweapon.machgun_pen, att.curweapon.machgun_max));
			Assert.Equal((300, 0, 0), (att.curweapon.missile, att.curweapon.missile_duo_max, att.curweapon.youdaodan));
		}

		[Fact]
		public void TheRankScreenShowsTheRankFromExperience()
		{
			Saved(("menufirst", 0), ("exp", 2000));
			Start();
			Run("wait 5", "click junxianbtn");
			JunxianUI rank = MenuUIController.instance.junxianui;
			Assert.Equal(MenuUIState.showjunxian, MenuBackController.instance.curstate);
			// 2000 experience is rank 4, with 523 of 1502 toward the next rank.
			Assert.Equal(("Senior Airman", "523/1502", "4.Senior Airman"), (rank.name_label.text, rank.exp_label.text, rank.currankflag.spriteName));
			Assert.True(rank.selectflag[3].enabled);
			// a later, cheaper step is not taken before the one in its way: more experience never lowers the rank
			MenuPlayerprefs saved = MenuPlayerprefs.instance;
			saved.allexp = 50988;
			int before = saved.GetExp().level;
			saved.allexp = 52352;
			// 50988 gives rank 11 and 52352 rank 12.
			Assert.Equal((11, 12), (before, saved.GetExp().level));
		}

		[Fact]
		public void EnergyRefillsOnePointEvery300SecondsUpToTheMaximum()
		{
			// One point short, with the refill clock just started.
			Saved(("menufirst", 0), ("energy", 29), ("energystarttime", SecondsAgo(0)));
			Start();
			Run("wait 5");
			Assert.Equal("29/30", MenuUIController.instance.uplineui.energylabel.text);
			// the top bar's second counter drops the leftover of each second: a point takes about 305 s of frames
			Run("wait 310");
			Assert.Equal("30/30", MenuUIController.instance.uplineui.energylabel.text);
			Run("wait 300");
			// Another full interval at 30 adds nothing.
			Assert.Equal(30, MenuPlayerprefs.instance.allenergy);
		}

		[Fact]
		public void EnergyARewardTakesPastTheMaximumIsKeptWhenTheRefillTicks()
		{
			Saved(("menufirst", 0), ("energy", 29), ("energystarttime", SecondsAgo(0)), ("daytasktime" + DateTime.Now.ToShortDateString(), 1), ("daytask4", 1));
			Start();
			Run("wait 5", "click rewardbtn", "wait 0.1", "click dailybtn", "wait 0.1", "click daily4/claim", "wait 310");
			// The claim takes energy to 34, above the maximum of 30, and the refill tick does not
			// cut it back.
			Assert.Equal(34, MenuPlayerprefs.instance.allenergy);
		}

		[Fact]
		public void EnergyKeepsRefillingWhileTheGameIsClosed()
		{
			Saved(("menufirst", 0), ("energy", 20), ("energystarttime", SecondsAgo(0)));
			Start();
			Run("wait 5", "quit");
			// 1000 s pass before the next start: 3 points, 100 s toward the next
			PlayerPrefs.Reload();
			// The stored start time is moved 1000 s earlier before the next start reads it.
			PlayerPrefs.SetString("energystarttime", (long.Parse(PlayerPrefs.GetString("energystarttime")) - 1000 * TimeSpan.TicksPerSecond).ToString());
			PlayerPrefs.Save();
			Start();
			Run("wait 5");
			Assert.Equal(23, MenuPlayerprefs.instance.allenergy);
			// Roughly 200 s stay on the counter, less the seconds used by the 5 s wait.
			Assert.InRange(MenuUIController.instance.uplineui.caltime, 190, 200);
		}

		[Fact]
		public void OptionsAreSavedAndReadBackOnTheNextStart()
		{
			Saved(("menufirst", 0));
			Start();
			Run("wait 5", "click settingbtn", "wait 1", "click musicbtn", "click sfxbtn", "click invertybtn", "click gravityctlbtn", "quit");
			Start();
			Run("wait 5");
			// Each toggle is read back into GlobalInf on the next start.
			Assert.Equal((false, false, true, PLANECTRLTYPE.GRAVITY), (GlobalInf.ismusic, GlobalInf.issfx, GlobalInf.isinverty, GlobalInf.PlaneCtrlType));
			Run("click settingbtn");
			optionUI option = MenuUIController.instance.optionui;
			// The off music and sound switches sit at x 24 and the on invert switch at -24.
			Assert.Equal((24f, 24f, -24f), (option.musicselect.transform.localPosition.x, option.sfxselect.transform.localPosition.x, option.yselect.transform.localPosition.x));
			Assert.True(option.graselect.enabled);
			Assert.False(option.btnselect.enabled);
		}
	}
}
