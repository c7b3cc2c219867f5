/*
 * Plays the battle scene through scripted input inherited from Harness: Start begins a run, Run
 * feeds commands such as wait, click, press, drag, release, tilt, keyup and quit, and the asserts
 * then read UI labels, task state, the plane's transform and saved PlayerPrefs keys. Each test
 * seeds the save with Saved (or by hand for the tutorial), enters a level through the menu with
 * StartLevel and drives it. WinLevel16 chains a whole take-off, fly-through and landing for the
 * tests about what follows a win. The static helpers reach the game's singletons, and Teleport
 * skips the flying where only a task's rules are under test. Waits count game seconds, which Time
 * advances by a fixed 1/60 s a frame scaled by timeScale.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class BattleTests : Harness
	{
		// Saved data of a player past the menu's guide and, unless asked, the battle's tutorial.
		void Saved(params (string key, int value)[] keys)
		{
			// Drops whatever an earlier test left in memory without saving and rereads the file,
			// so the keys below are set on top of what was saved.
			PlayerPrefs.Reload();
			PlayerPrefs.SetInt("menufirst", 0);
			PlayerPrefs.SetInt("gamefirst", 0);
			// These run after the two flags, so a caller can pass menufirst or gamefirst to
			// override them.
			foreach (var (key, value) in keys) PlayerPrefs.SetInt(key, value);
			PlayerPrefs.Save();
		}

		// The menu's level start (island, level, start) into the battle, with loading done.
		void StartLevel(string level)
		{
			Start();
			// The buttons follow from the level name: for "1-6" it clicks btn1 (the island, from
			// the first character), then 1-6, then startbtn. The last 3 s wait outlasts the
			// loading screen, which the first test still sees 1.3 s after startbtn and no longer
			// sees 2 s later.
			Run("wait 5", "click battlebtn", "wait 0.1", "click btn" + level[0], "wait 0.1", "click " + level, "wait 0.1", "click startbtn", "wait 3");
		}

		// Level 1-6 won as the job test above flies it: take off, fly through the marker, land.
		void WinLevel16()
		{
			StartLevel("1-6");
			// Same inputs as the landing test, whose 1 s and 3 s waits make the 4 s here and whose
			// 12 s and 17 s make the first 29 s; the second 29 s is its 25 s of landing plus the 4
			// s before the result window shows.
			Run("wait 4", "press accbtn", "wait 29", "release accbtn", "press decbtn", "press joystick", "drag joystick 0 -100", "wait 0.3", "release joystick", "wait 29");
		}

		static PlaneMoveController Plane { get { return PlaneMoveController.instance; } }
		static TasksController Tasks { get { return TasksController.instance; } }
		/// <summary>
		/// Empty while the hint box is hidden, so "" means no hint even if the label still holds
		/// old text.
		/// </summary>
		static string Hint { get { return UIController.instance.hitinfoobj.activeSelf ? UIController.instance.hitinfolabel.text : ""; } }
		static bool Shown(string name) { return GameObject.Find(name) != null; }

		// Puts the plane at a point at once (the rules tests skip the flying the job tests do).
		static void Teleport(Vector3 pos)
		{
			// The follow object is a separate transform and is moved to the same point too.
			Plane.m_transform.position = pos;
			plane_smothfollow.instance.m_Transform.position = pos;
		}

		[Fact]
		public void StartingALevelLoadsItsIslandBasesAndPlaneAndTheLoadingScreenHandsOver()
		{
			// curlevel 5 unlocks 1-6, which is level index 5 (the landing test saves its stars as
			// levelstar5); the daytasktime key for today's date and daytask6 at -1 mark today's
			// task 6 as already claimed.
			Saved(("curlevel", 5), ("daytasktime" + System.DateTime.Now.ToShortDateString(), 1), ("daytask6", -1));
			Start();
			// The same menu path as StartLevel, but it stops 1.3 s after startbtn, while loading
			// is still in progress.
			Run("wait 5", "click battlebtn", "wait 0.1", "click btn1", "wait 0.1", "click 1-6", "wait 0.1", "click startbtn", "wait 1.3");
			Assert.Equal("Game", Application.loadedLevelName);
			Assert.True(Shown("UI Root/loading"));
			Assert.False(GlobalInf.loading_over);
			Assert.Equal(GameUIState.loading, gamebackctl.instance.curstate);
			Run("wait 2");
			Assert.True(GlobalInf.loading_over);
			Assert.False(Shown("UI Root/loading"));
			Assert.Equal(GameUIState.normal, gamebackctl.instance.curstate);
			Assert.True(Shown("IslandTra/island_double(Clone)/big/runway"));
			Assert.True(Shown("island_double(Clone)/big/Fri_JD_1(Clone)"));
			Assert.True(Shown("Environment/water"));
			// the plane chosen in the menu, its camera the main one, its weapons on the HUD
			Assert.Equal("F4(Clone)", plane_smothfollow.instance.name);
			Assert.Same(plane_smothfollow.instance.mainCam, Camera.main);
			// A full machine gun reads 60; the tutorial test sees it drop below 60 after firing.
			Assert.Equal("60", UIController.instance.weaponUIcon.machinegunlabel.text);
			Assert.True(Shown("singleslot/singlebtn"));
			Assert.False(Shown("multislot/missilebtn"));
			// A ground start on the runway at height 3, which is why the ground trigger is set;
			// 1-4 in the next test starts in the air instead.
			Assert.Equal(new Vector3(0, 3, -1800), Plane.m_transform.position);
			Assert.True(groundtrigger.triggered);
			Assert.True(AudioController.instance.gamebg.isPlaying);
			// quitting in battle adds the play time to the saved daily task, which today was already claimed
			Run("quit");
			// The claimed marker stays at -1 instead of taking the play time.
			Assert.Equal(-1, PlayerPrefs.GetInt("daytask6"));
		}

		[Fact]
		public void ThrottleStickAndBrakeFlyThePlaneAndLeavingTheRangeWarnsThenPutsItBack()
		{
			Saved(("curlevel", 5));
			StartLevel("1-4");
			// air start, level at take-off speed; the stick turns the plane around, the camera stays behind it
			Assert.Equal(120f, Plane.speed);
			Run("press joystick", "drag joystick 100 0", "wait 6", "release joystick");
			// A full right stick for 6 s swings the heading to roughly the opposite direction, 150
			// to 210 degrees.
			Assert.InRange(Plane.m_transform.eulerAngles.y, 150f, 210f);
			Assert.InRange(Vector3.Distance(Camera.main.transform.position, plane_smothfollow.instance.plane_body.position), 10f, 80f);
			// the throttle speeds up, the brake slows down to 80 % of take-off speed
			Run("press accbtn", "wait 3", "release accbtn");
			Assert.True(Plane.speed > 175f);
			Run("press decbtn", "wait 5", "release decbtn");
			// 80 % of the 120 take-off speed is 96, reached after 5 s of braking from above 175.
			Assert.Equal(96f, Plane.speed, 0);
			// that was away from the centre: a warning, then 10 s after leaving, back at the start
			Assert.Equal("You fly out of melee range, please return back!", Hint);
			Assert.True(AudioController.instance.warningsou.isPlaying);
			Run("wait 6.5");
			Assert.Equal("", Hint);
			// The warning came during the 8 s of throttle and brake; 6.5 s more passes the 10 s
			// after leaving, so the plane is back at x 0 and height 300, the same height the
			// relive test sees after reviving.
			Assert.Equal((0f, 300f), (Plane.m_transform.position.x, Plane.m_transform.position.y));
		}

		[Fact]
		public void TheFirstGameIsTheTutorialAndEndsItForGood()
		{
			PlayerPrefs.Reload();
			PlayerPrefs.SetInt("menufirst", 0);
			// Unlike Saved, gamefirst is not written here, and the battle starts as the tutorial
			// (GuideTask).
			PlayerPrefs.Save();
			StartLevel("1-1");
			Assert.IsType<GuideTask>(Tasks.CurTask);
			Run("wait 1");
			Assert.Equal("Hold the throttle button to take off, then steer through the marker.", Hint);
			Run("press accbtn", "wait 15");
			Assert.Equal("Hold the fire button to shoot the machine gun.", Hint);
			Run("press gunbtn", "wait 0.5", "release gunbtn");
			// Half a second of fire uses some of the 60 rounds.
			Assert.True(UIController.instance.weaponUIcon.cur_gun < 60);
			Assert.Equal("Press the missile button to launch a homing missile.", Hint);
			Run("press singlebtn", "wait 0.1", "release singlebtn");
			Assert.Equal("Well done, pilot! Training complete.", Hint);
			Run("wait 7");
			Assert.True(Shown("UI Root/ResultUI_level_win"));
			// GetInt's default of 1 would show if gamefirst had never been written; ending the
			// tutorial sets it to 0 and menufirst to 2.
			Assert.Equal((0, 2), (PlayerPrefs.GetInt("gamefirst", 1), PlayerPrefs.GetInt("menufirst")));
			// The tutorial is level 1-1, index 0, saved with three stars.
			Assert.Equal(3, PlayerPrefs.GetInt("levelstar0"));
		}

		[Fact]
		public void TakeOffFlyToAndLandingLeadToTheResultWhichSavesStarsExpAndGoldAndPaysTheVideoBonus()
		{
			// 1000 gold to start with, so the win's 450 gives 1450 below.
			Saved(("curlevel", 5), ("coin", 1000));
			StartLevel("1-6");
			Run("wait 1");
			Assert.Equal("Take off and fly through the marker ahead.", Hint);
			Run("wait 3");
			Assert.True(Shown("takeoff/target"));
			// The marker may show as a flag or only as a direction arrow, so either counts.
			Assert.True(Shown("HUD/desflag") || Shown("HUD/desdir"));
			Assert.True(Shown("map/taskflag"));
			// 12 s of throttle passes the take-off step; 17 s more reaches the marker.
			Run("press accbtn", "wait 12");
			Assert.IsType<FlyToTask>(Tasks.CurTask);
			Assert.True(Tasks.TaskIsSuccess[0]);
			Run("wait 17");
			Assert.IsType<LandingTask>(Tasks.CurTask);
			Assert.True(Tasks.TaskIsSuccess[1]);
			// land on the small island: brake and a little nose down
			Run("release accbtn", "press decbtn", "press joystick", "drag joystick 0 -100", "wait 0.3", "release joystick", "wait 25");
			Assert.Equal(0f, Plane.speed);
			Assert.True(Tasks.is_gameover);
			Assert.False(Shown("map/taskflag"));
			Run("wait 4");
			ResultUI_level_win result = GameUIController.instance.resultui_level;
			Assert.True(result.gameObject.activeSelf);
			Assert.Equal(new[] { true, true, true }, System.Array.ConvertAll(result.upstarflag, s => s.enabled));
			Assert.Equal(("300", "450"), (result.explabel.text, result.moneylabel.text));
			// The expected values read as a leading 1 in biglevel0 followed by one star digit per
			// level of island 1, level i at 10^i: 3 stars for level 5 gives 1300000.
			Assert.Equal((3, 1300000, 6), (PlayerPrefs.GetInt("levelstar5"), PlayerPrefs.GetInt("biglevel0"), PlayerPrefs.GetInt("curlevel")));
			// 1000 + 450 = 1450 gold, with 300 exp on an empty save.
			Assert.Equal((300, 1450), (PlayerPrefs.GetInt("exp"), PlayerPrefs.GetInt("coin")));
			// The piece counter grows only when the result shows the piece reward.
			Assert.Equal(result.getobj[0].activeSelf ? 1 : 0, PlayerPrefs.GetInt("piecenum3"));
			// landing, a first win and three stars count for the achievements, the win for the daily task
			Assert.Equal((1, 1, 1, 1), (PlayerPrefs.GetInt("item_achi6"), PlayerPrefs.GetInt("item_achi7"), PlayerPrefs.GetInt("item_achi8"), PlayerPrefs.GetInt("daytask1")));
			// the video pays the gold once more (x2) or four times more (x5)
			bool five = result.fiveRewardObj.activeSelf;
			Run(five ? "click five_video" : "click result_video", "wait 1.5");
			Assert.Equal(five ? "X5" : "X2", result.x2orx5_label.text);
			// x2 pays the 450 once more: 1450 + 450 = 1900; x5 pays it four more times: 1450 + 4 ×
			// 450 = 3250.
			Assert.Equal(five ? 3250 : 1900, PlayerPrefs.GetInt("coin"));
			Run("click result_next", "wait 3");
			Assert.Equal("Menu", Application.loadedLevelName);
		}

		[Fact]
		public void PauseStopsTheBattleAndOffersSettingsHelpResumeAndTheMenu()
		{
			Saved(("curlevel", 5));
			StartLevel("1-6");
			Run("press accbtn", "wait 2", "click pausebtn", "wait 0.1");
			Vector3 at = Plane.m_transform.position;
			// With timeScale 0, each frame's deltaTime is 1/60 s × 0, so nothing in the battle
			// moves.
			Assert.Equal((GameUIState.pauseui, 0f), (gamebackctl.instance.curstate, Time.timeScale));
			PauseUI_level pause = GameUIController.instance.pauseui_level;
			Assert.Equal(("Level 1-6", "3. finish the level in 3 min"), (pause.titlename.text, pause.taskstarlabel[2].text));
			Run("wait 1");
			// A second of frames passed, yet the plane is where it was paused.
			Assert.Equal(at, Plane.m_transform.position);
			// settings: inverted Y is saved; help has two pages; closing goes back to the pause screen
			Run("click pause_setting", "wait 0.1", "click option_y", "click option_help", "wait 0.1");
			Assert.Equal((1, GameUIState.interui), (PlayerPrefs.GetInt("isinverty"), gamebackctl.instance.curstate));
			// Two help_close clicks leave the help, then option_close leaves the settings.
			Run("click help_close", "click help_close", "click option_close", "wait 0.1");
			Assert.True(Shown("UI Root/PauseUI_level"));
			Run("click pause_continue", "wait 0.5");
			Assert.Equal((GameUIState.normal, 1f), (gamebackctl.instance.curstate, Time.timeScale));
			// only what played before the pause plays again: the battle's music, not the menu's
			Assert.Equal((true, false), (AudioController.instance.gamebg.isPlaying, AudioController.instance.menubg.isPlaying));
			// Back at timeScale 1, the throttle held since before the pause carries the plane
			// forward again.
			Assert.True(Plane.m_transform.position.z > at.z);
			// the back key pauses too; the menu button leaves the battle
			Run("keyup Escape", "wait 0.1");
			Assert.Equal(GameUIState.pauseui, gamebackctl.instance.curstate);
			Run("click pause_main", "wait 3");
			Assert.Equal("Menu", Application.loadedLevelName);
			// Leaving through the menu button restores the time scale, so the menu does not stay
			// frozen.
			Assert.Equal(1f, Time.timeScale);
		}

		[Fact]
		public void DyingOffersAVideoReliveAndGivingUpFailsTheLevel()
		{
			Saved(("curlevel", 5));
			StartLevel("1-3");
			// dive off the runway into the sea
			Run("press joystick", "drag joystick 100 -100", "wait 7", "release joystick");
			Assert.True(plane_smothfollow.instance.isdied);
			Assert.Equal(GameUIState.reliveui, gamebackctl.instance.curstate);
			Run("click relive_video", "wait 1.5");
			Assert.False(plane_smothfollow.instance.isdied);
			Assert.False(Shown("UI Root/relive"));
			Assert.Equal(plane_smothfollow.instance.PlayerHealth.MaxHP, plane_smothfollow.instance.PlayerHealth.CurrentHP);
			// A revived plane comes back at height 300, the same as the out-of-range reset.
			Assert.Equal(300f, Plane.m_transform.position.y, 0);
			Assert.IsType<FlyToTask>(Tasks.CurTask);
			// A second crash, and this time the relive offer is declined.
			Run("press joystick", "drag joystick 100 -100", "wait 7", "release joystick", "click relive_giveup", "wait 0.1");
			Assert.True(Shown("fail/fail_main"));
			Assert.True(GlobalInf.gameover);
			Run("click fail_main", "wait 3");
			Assert.Equal("Menu", Application.loadedLevelName);
		}

		[Fact]
		public void MusicAndEffectsFollowTheOptionsInBattle()
		{
			// Both options off from the start of the level.
			Saved(("curlevel", 5), ("ismusic", 0), ("issfx", 0));
			StartLevel("1-6");
			AudioController audio = AudioController.instance;
			Assert.False(audio.gamebg.isPlaying);
			Assert.False(audio.FighterEngine.isPlaying);
			Run("click pausebtn", "wait 0.1");
			// With effects off, even the pause button's click plays no sound.
			Assert.False(audio.uibtn.isPlaying);
			// music switched on in the settings plays again when the battle goes on
			Run("click pause_setting", "wait 0.1", "click option_music", "click option_sfx", "click option_close", "wait 0.1", "click pause_continue", "wait 0.1");
			Assert.True(audio.gamebg.isPlaying);
			// The uibtn sound now plays for the pause_continue click.
			Assert.True(audio.uibtn.isPlaying);
		}

		[Fact]
		public void SavedStarsOnlyGrowAndAWinOpensTheNextLevel()
		{
			// levelstar0 3 and biglevel0 1000003 agree: level 0 with 3 stars in the lowest digit.
			Saved(("curlevel", 5), ("levelstar0", 3), ("biglevel0", 1000003));
			StartLevel("1-6");
			GamePlayerprefs saves = GamePlayerprefs.instance;
			// The three flags are the level's three star conditions; two met gives 2 stars for
			// level 5, and 1000003 + 2 × 10^5 = 1200003.
			saves.save_level_info(new[] { true, false, true });
			Assert.Equal((2, 1200003, 6, 6), (PlayerPrefs.GetInt("levelstar5"), PlayerPrefs.GetInt("biglevel0"), PlayerPrefs.GetInt("curlevel"), PlayerPrefs.GetInt("nextlevel")));
			// One star is fewer than the saved two, so nothing changes.
			saves.save_level_info(new[] { true, false, false });
			Assert.Equal((2, 1200003), (PlayerPrefs.GetInt("levelstar5"), PlayerPrefs.GetInt("biglevel0")));
			saves.save_level_info(new[] { true, true, true });
			// Three stars raise the level-5 digit: 1200003 + 10^5 = 1300003.
			Assert.Equal((3, 1300003), (PlayerPrefs.GetInt("levelstar5"), PlayerPrefs.GetInt("biglevel0")));
			// the first win and the first three stars count once each
			Assert.Equal((1, 1), (PlayerPrefs.GetInt("item_achi7"), PlayerPrefs.GetInt("item_achi8")));
			// replaying an earlier level points the menu at the one after it, the highest level stays
			GlobalInf.CurrentLevel = 1;
			saves.save_level_info(new[] { true, true, false });
			// 2 stars for level 1 add 2 × 10 = 20, giving 1300023; curlevel stays at the highest,
			// 6, while nextlevel becomes 2.
			Assert.Equal((2, 1300023, 6, 2), (PlayerPrefs.GetInt("levelstar1"), PlayerPrefs.GetInt("biglevel0"), PlayerPrefs.GetInt("curlevel"), PlayerPrefs.GetInt("nextlevel")));
			// the rank of any experience, without touching the player's own
			Assert.Equal((3, 33), (saves.GetExp(500).level, saves.GetExp(500).curexp));
			Assert.Equal(0, saves.allexp);
		}

		[Fact]
		public void TheSpeedRaceIsWonOnlyInsideItsTimeYetTheStepSucceedsEitherWay()
		{
			// curlevel 8 unlocks up to 2-3 (index 8) and biglevel1 1000000 opens island 2 with no
			// stars yet.
			Saved(("curlevel", 8), ("biglevel1", 1000000));
			// The same level runs twice: late 0 reaches the marker inside the 20 s, late 1 after
			// it has run out.
			for (int late = 0; late < 2; late++)
			{
				StartLevel("2-3");
				Run("wait 3.5");
				// Skips the take-off: 3.5 s after loading, the plane is put in the air ahead of
				// the runway.
				Teleport(new Vector3(0, 60, -500));
				Run("wait 4.5");
				// the 20 s race is on
				Assert.IsType<FlyToTask>(Tasks.CurTask);
				// The 4.5 s wait after the teleport has taken the first second off the 20 s clock.
				Assert.Equal("0:19", UIController.instance.timelabel.text);
				if (late == 1)
				{
					Run("wait 20");
					Assert.Equal(("Time is up!", "0:00"), (Hint, UIController.instance.timelabel.text));
				}
				// The race's marker; reaching it moves on to landing either way.
				Teleport(new Vector3(0, 200, 3500));
				Run("wait 0.1");
				Assert.IsType<LandingTask>(Tasks.CurTask);
				Assert.True(Tasks.TaskIsSuccess[1]);
				// Only the in-time run sets the race flag, while the step itself succeeds in both.
				Assert.Equal(late == 0, Tasks.speed_rate_flag);
			}
		}

		[Fact]
		public void SurvivingCountsDownTheStepsTimeAndThenSucceeds()
		{
			Saved(("curlevel", 5));
			StartLevel("1-5");
			Run("wait 3.5");
			Teleport(new Vector3(0, 60, -500));
			Run("wait 2");
			Assert.IsType<SurvivalTask>(Tasks.CurTask);
			Assert.Equal("Hold out for 60 seconds!", Hint);
			Run("wait 4.5");
			// The hint came 2 s after the teleport; 4.5 s later the clock shows 58 of 60 s left.
			Assert.Equal("0:58", UIController.instance.timelabel.text);
			// 4.5 + 59.5 = 64 s after the hint, past the 60 s to hold out.
			Run("wait 59.5");
			Assert.IsType<LandingTask>(Tasks.CurTask);
			Assert.True(Tasks.TaskIsSuccess[1]);
		}

		[Fact]
		public void HidingFailsAboveTwoHundredMetresAndSucceedsThroughEveryCheckpoint()
		{
			Saved(("curlevel", 8), ("biglevel1", 1000000));
			for (int seen = 0; seen < 2; seen++)
			{
				StartLevel("2-2");
				Run("wait 3.5");
				Teleport(new Vector3(0, 60, -500));
				Run("wait 4.5");
				Assert.IsType<HideTask>(Tasks.CurTask);
				if (seen == 1)
				{
					// 250 m is above the 200 m limit of this step.
					Teleport(new Vector3(0, 250, 0));
					Run("wait 0.1");
					Assert.Equal("You have been discovered!", Hint);
				}
				else
				{
					// The checkpoints are taken in order; each becomes the marker only after the
					// one before is reached.
					foreach (Vector3 point in Tasks.hidetask.taskpos)
					{
						Assert.Equal(point, Tasks.hidetask.DesObj.position);
						Teleport(point);
						Run("wait 0.1");
					}
				}
				Assert.IsType<LandingTask>(Tasks.CurTask);
				// Being seen still moves on to landing but records hide_find instead of success.
				Assert.Equal((seen == 0, seen == 1), (Tasks.TaskIsSuccess[1], Tasks.hide_find));
			}
		}

		[Fact]
		public void InvertedYFlipsTheStickAndTiltSteersInsteadOfIt()
		{
			Saved(("curlevel", 5), ("isinverty", 1));
			StartLevel("1-4");
			// inverted: pushing the stick up puts the nose down
			Run("press joystick", "drag joystick 0 100", "wait 1", "release joystick");
			// A positive pitch angle is a nose-down attitude.
			Assert.InRange(Plane.m_transform.eulerAngles.x, 5f, 60f);
			// option_gravity switches to tilt control, saved as controltype 1, and hides the
			// stick.
			Run("click pausebtn", "wait 0.1", "click pause_setting", "wait 0.1", "click option_gravity", "click option_close", "wait 0.1", "click pause_continue", "wait 0.1");
			Assert.Equal(1, PlayerPrefs.GetInt("controltype"));
			Assert.False(Shown("joystick/allstick"));
			float heading = Plane.m_transform.eulerAngles.y;
			// A 1 s tilt turns the heading 10 to 40 degrees with no stick on screen.
			Run("tilt 0.5 -0.6 0", "wait 1");
			Assert.InRange(Plane.m_transform.eulerAngles.y - heading, 10f, 40f);
		}

		[Fact]
		public void EachFingerIsItsOwnTouchSoFiringLeavesTheHeldStickWhereItIs()
		{
			Saved(("curlevel", 5));
			StartLevel("1-4");
			// Holds the stick pulled down without releasing it.
			Run("press joystick", "drag joystick 0 -60", "wait 0.2");
			Vector2 stick = Joystick.joystickend;
			Assert.NotEqual(Vector2.zero, stick);
			Run("press gunbtn", "wait 0.2");
			// Assert.Equal goes through Vector2.Equals, which compares exactly, not within the
			// tolerance of ==, so the stick must not have moved at all.
			Assert.Equal(stick, Joystick.joystickend);
		}

		[Fact]
		public void MusicAndSoundPlayOnlyWhenTheOptionsHaveThemOn()
		{
			foreach (int on in new[] { 1, 0 })
			{
				Saved(("curlevel", 5), ("ismusic", on), ("issfx", on));
				// Clears what the first pass logged, so the off pass cannot match it.
				log.GetStringBuilder().Clear();
				StartLevel("1-4");
				Run("press gunbtn", "wait 0.2");
				Assert.Equal(on == 1, log.ToString().Contains("gamebg: AudioSource.Play()"));
				Assert.Equal(on == 1, log.ToString().Contains("gunshot: AudioSource.Play()"));
			}
		}

		[Fact]
		public void TheRatePromptShowsAfterTheFirstWinOnly()
		{
			// No showrate key is saved here, unlike the next two tests, which set it to 1 and do
			// not end in the rate state.
			Saved(("curlevel", 5), ("exp", 470));
			WinLevel16();
			ResultUI_level_win result = GameUIController.instance.resultui_level;
			Assert.Equal((1f, GameUIState.rate), (result.ratewi.alpha, gamebackctl.instance.curstate));
			Run("click rate_yes");
			// Yes hands off to the platform's rating call, which shows up in the log.
			Assert.Contains("Platform.Rating()", log.ToString());
			Assert.Equal((0f, GameUIState.resultui), (result.ratewi.alpha, gamebackctl.instance.curstate));
			Run("quit");
			// The second win starts from the save the first win left, so the prompt stays hidden.
			WinLevel16();
			Assert.Equal(0f, GameUIController.instance.resultui_level.ratewi.alpha);
			// the hidden prompt takes no touch
			Run("click rate_yes");
			// log keeps both runs; one occurrence of the call splits the text into 2 parts, so the
			// hidden prompt's click added none.
			Assert.Equal(2, log.ToString().Split("Platform.Rating()").Length);
		}

		[Fact]
		public void TheRankPopupOpensOnceWhenTheWinsExpCrossesARank()
		{
			// 470 exp is rank 3 and stays there with 300 more; 100 exp is rank 1 and passes to 2
			foreach (int exp in new[] { 470, 100 })
			{
				Saved(("curlevel", 5), ("showrate", 1), ("exp", exp));
				WinLevel16();
				ShowRankUI rank = GameUIController.instance.showrankui;
				Assert.Equal(exp == 100, rank.gameObject.activeSelf);
			}
			// The loop's last pass (100 exp) is the one read here: 100 + 300 from the win makes
			// 400, enough for rank 2.
			Assert.Equal(("2.Airman", GameUIState.rankui), (GameUIController.instance.showrankui.rankflag.spriteName, gamebackctl.instance.curstate));
			// Closing the popup returns to the result screen after its 1.5 s.
			Run("click rank_close", "wait 1.5");
			Assert.Equal((false, GameUIState.resultui), (GameUIController.instance.showrankui.gameObject.activeSelf, gamebackctl.instance.curstate));
		}

		[Fact]
		public void NextOnTheResultOpensTheLevelListOfTheNextLevelsIsland()
		{
			// biglevel1 opens island 2, which the level after 1-6 belongs to.
			Saved(("curlevel", 5), ("showrate", 1), ("exp", 470), ("biglevel1", 1000000));
			WinLevel16();
			Run("click result_next", "wait 3");
			Assert.Equal(MenuUIState.levelui, MenuBackController.instance.curstate);
			// 1-6 is index 5 and 2-3 is index 8 in these tests, so index 6, the level after 1-6,
			// is 2-1 and the chapter2 list opens.
			Assert.True(GameObject.Find("LevelUI(Clone)/chapter2").activeInHierarchy);
		}
	}
}
