/*
 * Loads menu, example and editor scenes and checks single components in them: show-plane flight
 * and swaps, touch orbiting, scrolling water, sun flare, shader level of detail, NGUI example
 * widgets, mouse steering, and editor tools that fill the DataController tables. Scenes are
 * reached either through Start and the menu steps given to Run, or through Load, which starts the
 * game and then switches scene by name. Failure cases check that a bad fetch, an unknown colour or
 * an empty level name leave widgets and the scene unchanged.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class ComponentTests : Harness
	{
		void Load(string scene)
		{
			Start();
			Run("wait 0.1");
			// The game is started before the switch, and the scene is loaded by name. The short
			// wait lets the new scene's objects wake before they are looked up.
			Application.LoadLevel(scene);
			Run("wait 0.017");
		}

		/// <summary>
		/// GameObject.Find returns null for an unknown name, so a missing object fails the test
		/// with a null reference.
		/// </summary>
		static T Get<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }

		[Fact]
		public void MenuPlaneShowFliesOverTheShowIslandTheLightSweepsAndTheIslandMapShipAnswersATap()
		{
			Start();
			Run("wait 5");
			Transform show = ShowController.instance.transform, plane = show.Find("F4(Clone)"), point = show.GetComponentInChildren<ShowtimePoint>().transform;
			Vector3 before = plane.position;
			Run("wait 1");
			// The show plane covers 25 to 35 units in one second of flight.
			Assert.InRange(Vector3.Distance(before, plane.position), 25f, 35f);
			// The show point sits two levels below the plane, so the camera target moves with it.
			Assert.Equal(plane, point.parent.parent);
			Assert.True(show.Find("showisland(Clone)/water").renderer.material.mainTextureOffset.x > 0);
			Assert.InRange(Vector3.Distance(GameObject.Find("ShowCamera").transform.position, point.position), 35f, 45f);
			float yaw = point.eulerAngles.y;
			Run("press rotatearea", "drag rotatearea 10 0", "wait 0.25", "release rotatearea");
			// DeltaAngle measures the turn across the 0/360 wrap, so a move from 350 to 10 degrees
			// counts as 20.
			Assert.True(Mathf.Abs(Mathf.DeltaAngle(yaw, point.eulerAngles.y)) > 20);
			Assert.InRange(Object.FindObjectOfType<LightMove>().intertime, 8f, 19f);
			Run("click battlebtn", "wait 0.1", "click ship", "wait 0.2");
			Assert.Equal("You found me!", Get<UILabel>("hitinfoUI/hitinfolabel").text);
		}

		[Fact]
		public void NguiExamplesRunInTheirScene()
		{
			Load("Examples");
			// The texture URL points at a logo under the data directory. Widget width and height
			// later come from it: 64 by 32 here, against 100 by 100 when the fetch fails.
			Run("set DownloadTexture.url file://" + Path.Combine(Player.Loader.DataDir, "textures", "logo.png"), "wait 0.1",
				"set UIPopupList.value Red", "press Spin", "drag Spin 10 0", "release Spin");
			Assert.Equal(Color.red, Get<UIWidget>("Swatch").color);
			Assert.Equal(new[] { "English" }, Get<UIPopupList>("Language").items);
			Assert.Equal("English", Get<UIPopupList>("Language").value);
			Assert.Equal(355f, GameObject.Find("Spin/model").transform.localEulerAngles.y, 3);
			Assert.Equal(0.5f, Get<UIWidget>("Fade").alpha);
			Assert.Equal(new Color(1, 0.5f, 0, 1), Get<UIWidget>("Tint").color);
			// The examples scene leaves the global shader level of detail at 300.
			Assert.Equal(300, Shader.globalMaximumLOD);
			UITexture logo = Get<UITexture>("Logo");
			Assert.NotNull(logo.mainTexture);
			Assert.Equal((64, 32), (logo.width, logo.height));
			GameObject sword = Get<InvAttachmentPoint>("Hand").Attach(new GameObject("sword"));
			Assert.Equal("Hand", sword.transform.parent.name);
			Run("click Back", "wait 0.1");
			Assert.Equal("Menu", Application.loadedLevelName);
		}

		[Fact]
		public void EditorToolsFillDataControllerTables()
		{
			Load("Editor");
			// Raising each tool's flag makes it run once on the next frame and write its table
			// into DataController.
			Run("set EditAllLevel.isrunflag true", "set EditAllStep.isrunflag true", "set EditAllcha.isrunflag true", "wait 0.1");
			DataController data = DataController.instance;
			GameLevel level = data.DataLevel[0];
			Assert.Equal((0, 2, 0), (level.island, level.jidi1id, level.jidi2id));
			Assert.Equal(new Vector3(0, 120, -900), level.start_pr.pos);
			Assert.Equal(new Vector3(0, 300, 0), level.center);
			Assert.Equal((-1, -1), (data.DataLevel[1].island, data.DataLevel[1].jidi1id));
			Assert.Equal(270f, data.DataLevel[1].start_pr.rot.y, 3);
			GameStep step = data.DataStep[0];
			Assert.Equal(new Vector3(0, 500, 1500), step.despos);
			Assert.Equal(new Vector3(200, 600, 2000), step.enemy_id_num[0].pos_rot[1].pos);
			Assert.Equal(new Vector3(0, 300, -700), step.fri_id_num[0].pos_rot[0].pos);
			Assert.Equal((1, 2), (step.enemy_id_num[0].ID, step.enemy_id_num[0].num));
			Assert.Equal(1, data.tdmdata[0].gcinfo.island);
			Assert.Equal((2, 3, 4), (data.dtbdata[0].gcinfo.island, data.dtbdata[0].gcinfo.jidi1id, data.dtbdata[0].gcinfo.jidi2id));
			// The level tool also logs each level it copies.
			Assert.Contains("level_0 -> DataLevel[0]: island 0, bases 2/0", log.ToString());
		}

		[Fact]
		public void BattleWaterFlowsTheGoalMarkerFacesTheCameraAndTheMuzzleFlashFlickers()
		{
			Start();
			Run("wait 5", "click battlebtn", "wait 0.1", "click btn1", "wait 0.1", "click 1-1", "wait 0.1", "click startbtn", "wait 8");
			Transform marker = GameObject.Find("Tasks/takeoff/target").transform;
			// A dot product above 0.99 keeps the marker within about 8 degrees of facing the
			// camera.
			Assert.True(Vector3.Dot(marker.forward, (Camera.main.transform.position - marker.position).normalized) > 0.99f);
			Assert.True(GameObject.Find("Environment/water").renderer.material.mainTextureOffset.x > 0);
			Transform fire = plane_smothfollow.instance.left_fire;
			// The muzzle flash is switched on by hand so that its flicker runs for 0.1 seconds
			// before scale and angle are sampled.
			fire.gameObject.SetActive(true);
			Run("wait 0.1");
			Assert.InRange(fire.localScale.x, 0.5f, 1.2f);
			Assert.InRange(fire.localEulerAngles.z, 10f, 90f);
		}

		[Fact]
		public void WaterFlowsTheSunFlareFollowsHeightAndShaderLodFollowsQuality()
		{
			Load("Editor");
			GameObject island = (GameObject)Object.Instantiate(Resources.Load("Island/showisland"));
			LensFlare flare = ((GameObject)Object.Instantiate(Resources.Load("obj/sun"))).GetComponentInChildren<LensFlare>();
			// The camera is raised to 500 for the flare check, and quality 4 is chosen for the
			// level-of-detail check.
			Camera.main.transform.position = new Vector3(0, 500, 0);
			QualitySettings.SetQualityLevel(4);
			Run("wait 2");
			Assert.Equal(500, Shader.globalMaximumLOD);
			Vector2 offset = island.transform.Find("water").renderer.material.mainTextureOffset;
			// The water offset grows linearly with time, at 0.02 and -0.02 per second on its two
			// axes.
			Assert.Equal(new Vector2(0.02f, -0.02f) * (Time.time - Time.step), offset);
			Assert.Equal(-0.1f, island.transform.Find("langhua").renderer.sharedMaterial.mainTextureOffset.y, 2);
			Assert.InRange(flare.brightness, 0.6f, 0.7f);
			Camera.main.transform.position = Vector3.zero;
			Run("wait 2");
			Assert.InRange(flare.brightness, 0f, 0.1f);
			// Quality is put back to level 2, so later tests do not run at the raised setting.
			QualitySettings.SetQualityLevel(2);
		}

		[Fact]
		public void ShowSwapKeepsTheOldPlaneForAMomentAndTouchOrbitStopsAtItsLimit()
		{
			Start();
			Run("wait 5");
			Transform show = ShowController.instance.transform, point = show.GetComponentInChildren<ShowtimePoint>().transform;
			int from = show.Find("F4(Clone)").GetComponent<ShowTime>().curpoint;
			ShowController.instance.showplane(3);
			ShowTime swapped = show.Find("Mirage2000(Clone)").GetComponent<ShowTime>();
			// The incoming plane starts at the waypoint after the old plane's, wrapping over 6:
			// from waypoint 5 it starts at waypoint 0.
			Assert.Equal(swapped.waypos[(from + 1) % 6], swapped.transform.position);
			Assert.Equal(swapped.transform, point.parent.parent);
			// The old plane is still present after 0.7 seconds and gone after 1.3.
			Run("wait 0.7");
			Assert.NotNull(show.Find("F4(Clone)"));
			Run("wait 0.6");
			Assert.Null(show.Find("F4(Clone)"));
			// 120 px a frame: the show point's own drag turn (3 x 120 = 360 degrees) comes to nothing, so only the orbit turns
			Run("press rotatearea");
			for (int i = 0; i < 90; i++) Run("drag rotatearea 120 0", "wait 0.017");
			Run("release rotatearea");
			// After 90 frames of dragging, the orbit rests between 260 and 280 degrees.
			Assert.InRange(point.eulerAngles.y, 260f, 280f);
		}

		[Fact]
		public void MouseSteeringTurnsThePlaneInsideTheCircleOnlyWhileCamerasAndMarkersFollowIt()
		{
			Load("Examples");
			Input.mousePosition = new Vector3(740, 360, 0);
			Run("wait 1");
			Vector3 plane = GameObject.Find("Plane").transform.position;
			foreach (string follower in new[] { "CarCam", "Pointer", "Marker" })
			{
				Transform t = GameObject.Find(follower).transform;
				// The marker faces away from the plane, so its dot product is negated before the
				// same 0.99 bound applies.
				Assert.True(Vector3.Dot(t.forward, (plane - t.position).normalized) * (follower == "Marker" ? -1 : 1) > 0.99f, follower);
			}
			Assert.Equal(2, Get<UIPanel>("Marker").depth);
			Assert.Equal(3, WaypointCam.waypoints.Length);
			Input.SetAxis("Mouse X", 1);
			Input.SetAxis("Mouse Y", 10);
			// One frame of mouse axis input is given and then cleared, so the angles checked below
			// come from that frame alone.
			Run("wait 0.017");
			Input.SetAxis("Mouse X", 0);
			Input.SetAxis("Mouse Y", 0);
			Assert.True(Vector3.Distance(new Vector3(300, 15, 0), GameObject.Find("Viewer").transform.eulerAngles) < 0.01f);
			Transform mouseaim = GameObject.Find("NewUI/mouseaim").transform;
			// The aim marker sits 100 to the right, and the steering direction is straight right.
			Assert.Equal(new Vector3(100, 0, 0), mouseaim.localPosition);
			Assert.Equal(Vector3.right, newcontroller.joydir);
			Assert.True(GameObject.Find("Plane").transform.forward.x > 0.1f);
			Assert.InRange(GameObject.Find("Plane/body").transform.localEulerAngles.y, 25f, 31f);
			// With the mouse at the origin, both the aim marker and the steering direction return
			// to zero.
			Input.mousePosition = Vector3.zero;
			Run("wait 0.1");
			Assert.Equal(Vector3.zero, mouseaim.localPosition);
			Assert.Equal(Vector3.zero, newcontroller.joydir);
		}

		[Fact]
		public void NguiExamplesLeaveThingsAsTheyAreOnAFailedFetchAnUnknownColourOrNoLevelName()
		{
			Load("Examples");
			// An empty level name and an unknown colour name are given alongside the failed fetch.
			// Afterwards the swatch stays white and Back stays in Examples.
			Run("set DownloadTexture.url file:///no/such/logo.png", "set LoadLevelOnClick.levelName", "wait 0.1", "set UIPopupList.value Purple", "click Back", "wait 0.1");
			UITexture logo = Get<UITexture>("Logo");
			Assert.Null(logo.mainTexture);
			Assert.Equal((100, 100), (logo.width, logo.height));
			Assert.Equal(Color.white, Get<UIWidget>("Swatch").color);
			Assert.Equal("Examples", Application.loadedLevelName);
		}

		[Fact]
		public void EditorRerunAddsEachLevelOnceAndKeepsTheLevelsStepsAndRewards()
		{
			Load("Editor");
			// An extra step id and a changed gold reward are written before the tool runs twice,
			// to check that both survive.
			DataController.instance.DataLevel[0].gamestepid.Add(101);
			DataController.instance.DataLevel[0].success_gold = 500;
			Run("set EditAllLevel.isrunflag true", "wait 0.1", "set EditAllLevel.isrunflag true", "wait 0.1");
			Assert.Equal(2, Get<EditAllLevel>("EditAllLevel").alllevel.Count);
			// After each run the tool's flag is back to false, and each level appears only once
			// despite the second run.
			Assert.False(Get<EditAllLevel>("EditAllLevel").isrunflag);
			GameLevel level = DataController.instance.DataLevel[0];
			Assert.Equal((101, 500, 0), (level.gamestepid[0], level.success_gold, level.island));
		}
	}
}
