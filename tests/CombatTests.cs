/*
 * Plays whole battles and challenges through the game's own menus and checks damage, kills, hints,
 * results screens and saved rewards. Each test first writes player prefs with Saved, then reaches
 * a level or challenge through the scripted steps given to Run. It then moves units, deals damage
 * or sets timers directly, and reads state through the static shortcuts to the game's singleton
 * controllers and pools. Saved must come before StartLevel or StartChallenge, because the game
 * reads the prefs when it starts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class CombatTests : Harness
	{
		// A player past both guides with every level and challenge open.
		void Saved(params (string key, int value)[] keys)
		{
			// Prefs are reloaded and the defaults written first. A test's own keys come after and
			// override them, so a call such as Saved(("coin", 0)) zeroes the gold and later
			// rewards can be read off as absolute values.
			PlayerPrefs.Reload();
			PlayerPrefs.SetInt("menufirst", 0);
			PlayerPrefs.SetInt("gamefirst", 0);
			PlayerPrefs.SetInt("curlevel", 47);
			foreach (var (key, value) in keys) PlayerPrefs.SetInt(key, value);
			PlayerPrefs.Save();
		}

		void StartLevel(string level)
		{
			Start();
			// The first character of the level name picks the chapter button: "1-4" clicks btn1
			// and then 1-4.
			Run("wait 5", "click battlebtn", "wait 0.1", "click btn" + level[0], "wait 0.1", "click " + level, "wait 0.1", "click startbtn", "wait 3");
		}

		// The menu's challenge list into the battle, loading done.
		void StartChallenge(string challenge, int mode)
		{
			Start();
			Run("wait 5", "click challengebtn", "wait 1", "click " + challenge + "/mode" + mode, "wait 3");
		}

		static TasksController Tasks { get { return TasksController.instance; } }
		static plane_smothfollow Player { get { return plane_smothfollow.instance; } }
		static List<AIController> AI { get { return AIPool.instance.ailist; } }
		static List<Fri_AIController> Fri { get { return FriendPool.instance.frilist; } }
		static ResultUI_chall Result { get { return ResultUI_chall.instance; } }
		/// <summary>
		/// Reads as an empty string while the hint object is hidden, so an assertion never matches
		/// a label's leftover text.
		/// </summary>
		static string Hint { get { return UIController.instance.hitinfoobj.activeSelf ? UIController.instance.hitinfolabel.text : ""; } }

		static void InFront(Component unit, float dis, float side = 0)
		{
			// The position is taken from the player's body at call time: dis units ahead, plus
			// side units to its right. A negative side puts the unit on the left.
			unit.transform.position = Player.plane_body.position + Player.plane_body.forward * dis + Player.plane_body.right * side;
		}

		// An enemy building (no gun) put in front of the player.
		static AIController House(int def, float dis, float side = 0)
		{
			// An empty weapon_att leaves the building without a gun. The 1000 HP and the given
			// armour make every hit's damage readable through Lost.
			Attribute att = new Attribute { curweapon = new weapon_att(), curhealatt = new heal_att { maxhp = 1000, def = def } };
			AIPool.instance.init_build(0, 1, att, new List<PosRot> { new PosRot() });
			// The building is taken as the last entry of the pool's list. Its default PosRot
			// position is then overwritten by InFront.
			AIController house = AI.Last();
			InFront(house, dis, side);
			return house;
		}

		/// <summary>
		/// Damage taken so far, for example 0 on a fresh unit and 325 after one missile over armour
		/// 4.
		/// </summary>
		static int Lost(AIController unit) { return unit.health_con.MaxHP - unit.health_con.CurrentHP; }

		[Fact]
		public void AFightStepBringsOutItsUnitsAndIsWonWhenThePlayersMissilesHaveShotThemDown()
		{
			Saved();
			StartLevel("1-1");
			// Holding the accelerator for 12 seconds carries the plane through the opening step,
			// so the fight step is current.
			Run("press accbtn", "wait 12", "release accbtn");
			Assert.IsType<FightingTask>(Tasks.CurTask);
			Run("wait 1");
			Assert.Equal("Enemy fighters ahead! Shoot them all down.", Hint);
			Run("wait 3.1");
			Assert.Equal(2, AI.Count(a => a.gameObject.activeSelf && a is AI_plane));
			Assert.Single(Fri, f => f.gameObject.activeSelf && f is Fri_plane);
			// Either the enemy's health mark or its direction mark is accepted as proof that the
			// enemy is tracked on screen.
			Assert.True(GameObject.Find("marks/aihp0") != null || GameObject.Find("marks/aidir0") != null);
			// The pool list is copied so that the loop does not walk a list that changes as
			// enemies die. Each enemy is put 500 ahead, and 2.5 seconds are given for the missile
			// to reach it.
			foreach (AIController enemy in AI.ToList())
			{
				InFront(enemy, 500);
				Run("wait 0.05", "press singlebtn", "wait 0.1", "release singlebtn", "wait 2.5");
			}
			Assert.Equal(2, Player.fightinfo.killnum_plane);
			Assert.IsType<LandingTask>(Tasks.CurTask);
			Assert.True(Tasks.TaskIsSuccess[1]);
		}

		[Fact]
		public void GunRoundsAndMissilesHurtByArmourAndPenetrationTheKillCountsAndTheGunRefills()
		{
			Saved();
			StartLevel("1-4");
			AIController house = House(20, 1400);
			Run("wait 0.1", "press gunbtn", "wait 0.5", "release gunbtn", "wait 1.5");
			// gun 20, penetration 10 against armour 20: 20 - (20 - 10) a round
			Assert.True(Lost(house) > 0 && Lost(house) % 10 == 0, "lost " + Lost(house));
			Assert.True(UIController.instance.weaponUIcon.cur_gun < 60);
			house.health_con.ArmorVal = 4;
			int lost = Lost(house);
			Run("press singlebtn", "wait 0.1", "release singlebtn", "wait 5");
			// missile 300, penetration 20 over armour 4: 300 + 16 * 16 / 10
			Assert.Equal(lost + 325, Lost(house));
			// Leaving 5 HP lets even a short burst of 10-a-round gun fire finish the building.
			house.health_con.CurrentHP = 5;
			Run("press gunbtn", "wait 0.3", "release gunbtn", "wait 0.5");
			Assert.True(house.isdie);
			Assert.Equal(1, Player.fightinfo.killnum_build);
			// The effect is captured before the building is disabled, so it can still be found in
			// the effect pool's disabled list afterwards.
			Effectobj explosion = house.explosionobj;
			Assert.True(explosion.gameObject.activeInHierarchy);
			Run("wait 6");
			Assert.False(house.gameObject.activeSelf);
			Assert.Contains(explosion, EffectPool.instance.disablelist);
			Assert.Equal(60, UIController.instance.weaponUIcon.cur_gun);
		}

		[Fact]
		public void TheSalvoSendsAMissileToEachTargetInSightAndALureShakesOffTheMissilesLockedOnThePlayer()
		{
			Saved(("multipletype0", 0), ("misstype0", 0));
			StartLevel("1-4");
			// Two buildings, 150 to either side of the nose at 1200 ahead, so that both are in
			// sight for one salvo.
			AIController left = House(20, 1200, -150), right = House(20, 1200, 150);
			Run("wait 0.1", "press missilebtn", "wait 0.1", "release missilebtn");
			Assert.Equal(4, UIController.instance.weaponUIcon.cur_missile);
			Run("wait 5");
			// salvo 150, penetration 15 against armour 20
			Assert.Equal((145, 145), (Lost(left), Lost(right)));

			// An enemy missile is aimed at the player from 1500 ahead. Its target is set before
			// shot, so it lands in the player's list of missiles locked on and raises the warning.
			missilemove mis = NPCmissilepool.instance.GetMissile();
			InFront(mis, 1500);
			mis.transform.LookAt(Player.plane_body.position);
			mis.isplayerbullet = false;
			mis.targetTra = Player.plane_body;
			mis.shot(100, 10, 0, 0);
			Assert.Contains(mis, Player.curMissileAimlist);
			Assert.True(UIController.instance.aimwarning.activeSelf);
			// The lure empties that list, hides the warning and drops the missile's target. Its
			// own count reads 1 afterwards.
			Run("click lurebtn");
			Assert.Empty(Player.curMissileAimlist);
			Assert.False(UIController.instance.aimwarning.activeSelf);
			Assert.Null(mis.targetTra);
			Assert.Equal(1, UIController.instance.weaponUIcon.cur_youdaodan);
		}

		[Fact]
		public void UnitsOfBothSidesFightTargetTheNearestLivingUnitAndADeadShipSinksCreditingItsKiller()
		{
			Saved();
			StartChallenge("defendbase", 1);
			Run("wait 5");
			AIController ship = AI.First(a => a.ai_type == AI_TYPE.aiship);
			Fri_AIController wing = Fri.First(f => f.fri_type == AI_TYPE.aiplane);
			Vector3 shippos = ship.transform.position;
			// Every enemy plane has some target, and every friendly plane is chasing an enemy
			// plane.
			Assert.All(AI.Where(a => a is AI_plane), a => Assert.NotNull(a.targetTrans));
			Assert.All(Fri.Where(f => f is Fri_plane), f => Assert.Equal(AI_TYPE.aiplane, f.targetAI.ai_type));
			// nearest of the kind asked for; in free for all not itself
			Assert.Same(ship, AIPool.instance.calaitarget(shippos, false, -1, false));
			Assert.Equal(AI_TYPE.aiplane, AIPool.instance.calaitarget(shippos, true, -1, false).ai_type);
			AIController plane = AI.First(a => a is AI_plane);
			// Passing the plane's own TypeIndex with the last flag set keeps the plane out of the
			// answer.
			Assert.NotSame(plane, AIPool.instance.calaitarget(plane.transform.position, true, plane.TypeIndex, true));
			Assert.Same(wing, FriendPool.instance.calfirhttarget(wing.transform.position, true));

			// Damage credited to the wingman's TypeIndex puts the ship kill on the wingman's own
			// fight info.
			ship.GetDamage(100000, 100, wing.TypeIndex);
			Assert.True(ship.isdie);
			Assert.Equal(1, wing.fightinfo.killnum_ship);
			Assert.NotSame(ship, AIPool.instance.calaitarget(shippos, false, -1, false));
			Run("wait 2");
			// A sinking ship loses more than 20 units of height in 2 seconds and is disabled about
			// 3.5 seconds later.
			Assert.True(ship.transform.position.y < shippos.y - 20);
			Run("wait 3.5");
			Assert.False(ship.gameObject.activeSelf);
		}

		[Fact]
		public void SurvivalCountsDownEachWaveAndClearingTheTwentiethWinsWithThatWavesRewards()
		{
			Saved(("coin", 0), ("diamond", 0));
			StartChallenge("survival", 0);
			Run("wait 1.1");
			Assert.Equal("wave 1 will begin in 4 sec.", Hint);
			Run("wait 4");
			Assert.Single(AI, a => a.gameObject.activeSelf);
			AI.First(a => a.gameObject.activeSelf).Setdied();
			Run("wait 1.1");
			Assert.Equal("wave 2 will begin in 4 sec.", Hint);
			// The task controller's curwave stays at 0. The survival challenge keeps its own wave
			// counter, which the next step sets directly.
			Assert.Equal(0, Tasks.curwave);
			Run("wait 4");
			Assert.Single(AI, a => a.gameObject.activeSelf && !a.isdie);
			// Setting the wave to 20 before killing the enemy makes this clear count as the
			// twentieth wave, which ends the challenge.
			SurvivalChanllenge.instance.curwave = 20;
			AI.First(a => a.gameObject.activeSelf && !a.isdie).Setdied();
			Run("wait 4");
			Assert.True(Result.resultobj.activeSelf);
			Assert.Equal(("Survival", "Victory"), (Result.namelabel.text, Result.resultlabel.text));
			Assert.StartsWith("Wave 20 cleared", Result.infolabel.text);
			// the table's wave 20: 400 exp, 1000 gold, 3 diamonds and a sure piece 3
			Assert.Equal((400, 1000, 3, 1), (PlayerPrefs.GetInt("exp"), PlayerPrefs.GetInt("coin"), PlayerPrefs.GetInt("diamond"), PlayerPrefs.GetInt("piecenum3")));
			// twenty waves survived and the piece count for the achievements
			Assert.Equal((20, 1), (PlayerPrefs.GetInt("item_achi11"), PlayerPrefs.GetInt("item_achi10")));
		}

		[Fact]
		public void DyingInSurvivalIsADefeatPaidByTheLastWaveClearedWithThePlayersKillsShown()
		{
			Saved(("coin", 0));
			StartChallenge("survival", 0);
			Run("wait 5.1");
			InFront(AI.First(a => a.gameObject.activeSelf), 500);
			Run("wait 0.05", "press singlebtn", "wait 0.1", "release singlebtn", "wait 8");
			Assert.Equal(1, Player.fightinfo.killnum_plane);
			// Damage credited to a live enemy kills the player and ends the run after one cleared
			// wave.
			Player.getdamage(100000, 100, AI.First(a => a.gameObject.activeSelf).TypeIndex, false);
			Run("wait 4");
			Assert.False(Tasks.CurTask.isSuccess);
			Assert.Equal("Defeat", Result.resultlabel.text);
			Assert.StartsWith("Wave 1 cleared\nplanes 1  ships 0  buildings 0  died 1", Result.infolabel.text);
			Assert.Equal((20, 50), (PlayerPrefs.GetInt("exp"), PlayerPrefs.GetInt("coin")));
		}

		[Fact]
		public void TeamDeathmatchShowsLiveScoresOnPauseRespawnsThePlayerAndTheTimeDecidesTheWinner()
		{
			Saved();
			StartChallenge("teamdeathmatch", 0);
			// The match timer is cut to 20 seconds so the time runs out within the test.
			Run("set TeamDeathmatch.TimeCal 20", "wait 4.1");
			Assert.Equal((4, 3), (AI.Count(a => a.gameObject.activeSelf), Fri.Count(f => f.gameObject.activeSelf)));
			// A source of -1 counts as the player, which is why the player's row later shows one
			// kill next to its one death.
			AI[0].GetDamage(100000, 100, -1);
			Player.getdamage(100000, 100, AI[1].TypeIndex, false);
			Run("click pausebtn", "wait 0.1");
			PauseUITDM pause = GameUIController.instance.pauseui_tdm;
			Assert.True(pause.gameObject.activeSelf);
			// Six characters skip "Score:", and the rest must parse as a number of at least 1.
			Assert.True(pause.friScore.text.StartsWith("Score:") && int.Parse(pause.friScore.text.Substring(6)) >= 1);
			Assert.Contains(pause.infoLabelsFri, row => row.name.text.EndsWith(". You") && row.kill.text == "1" && row.death.text == "1");
			// About 5 seconds after continuing, the player is back at full HP. The enemy killed
			// earlier returns after another 1.5 seconds.
			Run("click tdm_continue", "wait 5.1");
			Assert.False(Player.isdied);
			Assert.Equal(Player.PlayerHealth.MaxHP, Player.PlayerHealth.CurrentHP);
			Run("wait 1.5");
			Assert.True(AI[0].gameObject.activeSelf && !AI[0].isdie);
			Run("wait 12");
			while (!Tasks.is_gameover) Run("wait 0.0167");
			// decided on the frame the time runs out; rounds still flying may add kills before the screen shows
			int fri = TeamDeathmatch.Getscore(FriendPool.instance.GetFightInfo()) + Player.fightinfo.killnum_plane;
			int ai = TeamDeathmatch.Getscore(AIPool.instance.GetFightInfo());
			Assert.Equal(fri > ai, Tasks.CurTask.isSuccess);
			Run("wait 4");
			Assert.Equal(fri > ai ? "Victory" : "Defeat", Result.resultlabel.text);
			Assert.StartsWith("Score ", Result.infolabel.text);
		}

		[Fact]
		public void DefendTheBaseIsWonByDestroyingTheirBuildingsAndLostWhenOursAreGone()
		{
			Saved(("exp", 0), ("coin", 0), ("diamond", 0));
			StartChallenge("defendbase", 0);
			Run("wait 4.1");
			// Every enemy that is not a plane is a building here. Destroying them all gives the
			// victory, and the results screen counts 4 buildings.
			foreach (AIController b in AI.Where(a => !(a is AI_plane))) b.GetDamage(100000, 100, -1);
			Run("wait 4");
			Assert.Equal(("Defend The Base", "Victory"), (Result.namelabel.text, Result.resultlabel.text));
			Assert.Contains("buildings 4", Result.infolabel.text);
			Assert.Equal((250, 600, 2), (PlayerPrefs.GetInt("exp"), PlayerPrefs.GetInt("coin"), PlayerPrefs.GetInt("diamond")));

			// The challenge is replayed from the results screen with the saved rewards kept. The
			// defeat therefore adds 60 exp and 120 gold (250 to 310, 600 to 720) and no diamonds.
			Run("click chall_main", "wait 5", "click defendbase/mode0", "wait 3", "wait 4.1");
			// Friendly buildings are damaged with a source of 0.
			foreach (Fri_AIController b in Fri.Where(f => !(f is Fri_plane))) b.GetDamage(100000, 100, 0);
			Run("wait 4");
			Assert.Equal("Defeat", Result.resultlabel.text);
			Assert.Equal((310, 720, 2), (PlayerPrefs.GetInt("exp"), PlayerPrefs.GetInt("coin"), PlayerPrefs.GetInt("diamond")));
		}

		[Fact]
		public void AChallengeCountsItsPlayAndWinAndClaimingTheDailyTaskCountsForTheAchievements()
		{
			// one challenge already played today
			Saved(("daytask2", 1), ("daytasktime" + System.DateTime.Now.ToShortDateString(), 1));
			StartChallenge("defendbase", 0);
			Run("wait 4.1");
			foreach (AIController b in AI.Where(a => !(a is AI_plane))) b.GetDamage(100000, 100, -1);
			Run("wait 4");
			// The day's challenge count goes from 1 to 2, and the two achievement counters each
			// reach 1.
			Assert.Equal((1, 1, 2), (PlayerPrefs.GetInt("item_achi13"), PlayerPrefs.GetInt("item_achi16"), PlayerPrefs.GetInt("daytask2")));
			// The game is quit and started again, so the daily claim is made on a fresh start with
			// the same prefs.
			Run("quit");
			Start();
			Run("wait 5", "click rewardbtn", "wait 0.1", "click dailybtn", "wait 0.1", "click daily2/claim");
			// Claiming sets the daily task's count to -1 and counts once toward achievement 17.
			Assert.Equal((-1, 1), (PlayerPrefs.GetInt("daytask2"), PlayerPrefs.GetInt("item_achi17")));
		}

		[Fact]
		public void FreeForAllEndsWithTheTimeAndPaysByThePlayersRank()
		{
			Saved(("exp", 0));
			StartChallenge("freeforall", 0);
			// A 6-second timer ends the match during the 10-second wait that follows.
			Run("set FreeForAll.TimeCal 6", "wait 4.1");
			Assert.Equal(5, AI.Count(a => a.gameObject.activeSelf));
			AI[0].GetDamage(100000, 100, -1);
			AI[1].GetDamage(100000, 100, -1);
			Run("wait 10");
			// The player has 2 plane kills, so rank counts the enemies with more. For example, one
			// enemy on 3 kills gives rank 1, the label "Rank 2" and 200 * resultratio[1] exp.
			int rank = AIPool.instance.GetFightInfo().Count(i => i.selfinfo.killnum_plane > 2);
			Assert.Equal("Victory", Result.resultlabel.text);
			Assert.StartsWith("Rank " + (rank + 1) + "\nplanes 2", Result.infolabel.text);
			Assert.Equal((int)(200 * DataController.instance.resultratio[rank]), PlayerPrefs.GetInt("exp"));
		}
	}
}
