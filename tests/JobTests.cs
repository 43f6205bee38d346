/*
 * Each test starts one level of the example through Play.Start, which clears saved preferences,
 * marks the first launch as done unless firstLaunch is set, seeds Random and starts the level. It
 * then drives the level with text commands such as press, click, key, tap, touch and wait, passed
 * to Program.Run, and checks the status text the last command returns or the objects and saved
 * values left behind. Time advances by a fixed 1/30 s a frame, so each wait and each Play.Until
 * limit is a frame count. Engine state is static and shared, which is why every test begins with
 * Play.Start.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job, from the level the job starts in.</summary>
public class JobTests
{
	/// <summary>
	/// The level name is read straight after the press, so the level swap, which LoadLevel holds
	/// until the end of a frame, must already be done when the command returns.
	/// </summary>
	[Fact]
	public void SplashLoadsTheLevelItNames ()
	{
		Play.Start("splash");
		Play.Run("press Level2Load");
		Assert.Equal("home_page", Application.loadedLevelName);
	}

	[Fact]
	public void HomePageStartUpReadsWhatIsSavedAndRunsHelpOnFirstLaunch ()
	{
		Play.Start("home_page", firstLaunch: true);
		string status = Play.Run("wait 1.1");
		Assert.Contains("preview preview_sunset, sound icon on, music playing", status);
		Assert.Contains("menu at 800, exit popup hidden, help steps shown 2", status);
		Assert.Equal(5, PlayerPrefs.GetInt("firstTime"));
		status = Play.Run("wait 9");
		Assert.Contains("menu at 0, exit popup hidden, help steps shown 5", status);
		// After about ten seconds on the home page BasePath has turned, so its z angle is no
		// longer 0.
		Assert.NotEqual(0, GameObject.Find("BasePath").transform.localEulerAngles.z);

		PlayerPrefs.SetInt("scene", 2);
		PlayerPrefs.SetInt("sound", 1);
		// Host.Start restarts level 1, home_page, without Play.Start, so the saved values survive.
		// Scene 2 must show the night preview and sound 1 must mean muted, and firstTime is
		// already 5, so no help steps show.
		Host.Start(1);
		status = Play.Run("wait 1");
		Assert.Contains("preview preview_night, sound icon off, music stopped", status);
		Assert.Contains("help steps shown 0", status);
		Assert.Contains("skybox night", status);
	}

	[Fact]
	public void SceneTapCyclesThePreviewsAndTheGameUsesIt ()
	{
		Play.Start("home_page");
		Assert.Contains("preview preview_day", Play.Run("press SceneTap"));
		Assert.Contains("preview preview_night", Play.Run("press SceneTap"));
		Assert.Contains("preview preview_sunset", Play.Run("press SceneTap"));
		// Unset scene shows sunset and night is 2, so the cycle is day, night, sunset and day
		// again. The fourth tap saves 1 for day, and the game level then loads the day skybox.
		Play.Run("press SceneTap");
		Assert.Equal(1, PlayerPrefs.GetInt("scene"));
		Play.Run("press StartPlay");
		Assert.Equal("game", Application.loadedLevelName);
		Assert.Equal("day", RenderSettings.skybox.name);
	}

	[Fact]
	public void SoundButtonsSwitchMusicAndIconsAndSaveIt ()
	{
		Play.Start("home_page");
		Assert.Contains("sound icon off, music stopped", Play.Run("press SoundOff"));
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.Contains("sound icon on, music playing", Play.Run("press SoundOn"));
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		// SoundTap toggles instead of setting: from on, saved as 0, it switches to off and saves
		// 1.
		Assert.Contains("music stopped", Play.Run("press SoundTap"));
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
	}

	[Fact]
	public void MenuTapsSlideTheMenuOpenThePageAndQuit ()
	{
		Play.Start("home_page");
		Play.Run("press ExitTap");
		// Each one-second wait lets the menu finish sliding before its position is read.
		Assert.Contains("menu at -500, exit popup hidden", Play.Run("wait 1"));
		Play.Run("press ExitPopupTap");
		Assert.Contains("menu at 0, exit popup shown", Play.Run("wait 1"));
		Play.Run("press InfoTap");
		Assert.Contains("menu at -500", Play.Run("wait 1"));
		Play.Run("press HelpTap");
		Assert.Contains("menu at 800, exit popup shown, help steps shown 1", Play.Run("wait 0.6"));
		Assert.Contains("opened http", Play.Run("press RateItTap"));
		// Clearing the recorded address makes the next check depend on MoreGameTap alone.
		Application.openedURL = null;
		Assert.Contains("opened http", Play.Run("press MoreGameTap"));
		Play.Run("press Quit");
		Assert.True(Host.quit);
	}

	[Fact]
	public void PlayTapFadesOutLoadsTheGameAndFadesIn ()
	{
		Play.Start("home_page");
		Play.Run("press PlayTap");
		Assert.Contains("level home_page (1), fade 0.", Play.Run("wait 0.3"));
		// The status reports the home level while fading out, then the game level, still fading
		// in, once the level has swapped.
		Play.Run("press PlayTap");
		Assert.Contains("level game (2), fade 0.", Play.Run("wait 0.4"));
		// After the fade-in the level line is followed directly by a newline with no fade value,
		// and the AutoFade object is gone.
		Assert.StartsWith("level game (2)\n", Play.Run("wait 0.5"));
		Assert.Null(GameObject.Find("AutoFade"));
	}

	[Fact]
	public void ArrowsTapsAndTouchesTurnThePlayerThirtyDegreesEased ()
	{
		Play.Start("game");
		// The turn is eased: during the key command the angle is halfway, at 15, and half a second
		// later it reaches 30.
		Assert.Contains("player angle 15,", Play.Run("key left"));
		Assert.Contains("player angle 30,", Play.Run("wait 0.5"));
		// Right brings the angle back to 0. A tap at x 700, right of the middle of the 800-wide
		// screen, turns another 30 degrees right, to 330. The touch at x 100, on the left half,
		// turns it back to 0.
		Play.Run("key right", "wait 0.5", "tap 700 240", "wait 0.5");
		Assert.Contains("player angle 330,", Play.Run("wait 0.1"));
		Play.Run("touch 100 240");
		Assert.Contains("player angle 0,", Play.Run("wait 0.5"));
	}

	[Fact]
	public void TunnelStreamsAndRecyclesWhileTheSpeedRises ()
	{
		Play.Start("game");
		Transform path = GameObject.Find("BasePath").transform, planes = GameObject.Find("BottomPlanes").transform;
		Transform cube = GameObject.Find("cube_0").transform;
		Play.Run("wait 20");
		// Moved 240 in all, the segments, pieces and planes have come round and are ahead again.
		for (int i = 0; i < 3; i++) Assert.InRange(path.GetChild(i).position.z, -22, 120);
		Transform bg = GameObject.Find("BgPool").transform;
		// At this point exactly 22 children of the background pool are out.
		Assert.Equal(22, Enumerable.Range(0, bg.childCount).Count(i => bg.GetChild(i).gameObject.activeSelf));
		Transform[] out_ = Enumerable.Range(0, 8).Select(i => planes.GetChild(i)).Where(p => p.gameObject.activeSelf).ToArray();
		Assert.InRange(out_.Length, 3, 7);
		Assert.All(out_, p => Assert.InRange(p.position.z, -30, 40));
		// The colour and spin are read one second before they are checked again, so a plane that
		// stopped changing colour or a cube that stopped spinning fails.
		Color before = out_[0].GetComponent<Renderer>().material.color;
		float spin = cube.localEulerAngles.z;
		Play.Run("wait 1");
		Assert.NotEqual(before, out_[0].GetComponent<Renderer>().material.color);
		Assert.NotEqual(spin, cube.localEulerAngles.z);
		Play.Run("wait 40");
		// After 61 s in all the speed reads 0.42 to three decimals.
		Assert.Equal(.42f, PlayerController.playerSpeed, 3);
	}

	[Fact]
	public void ObstaclesComeAtTheLanesAndPhasesTurnCameraGravityAndBringStones ()
	{
		Play.Start("game");
		Assert.Contains("Phase 0", Play.Run("wait 1"));
		Play.Until(() => Play.Ahead("obstacle_obj") != null, 3);
		// Obstacles sit only on lanes, so an obstacle's angle is a whole multiple of 30 degrees.
		Assert.Equal(0, Play.Angle(Play.Ahead("obstacle_obj")) % 30);
		Assert.Contains("Phase 1", Play.Run("wait 1"));
		Assert.Contains("Phase 2", Play.Run("wait 30"));
		Assert.Contains("Phase 3", Play.Run("wait 30"));
		// Stones are still absent in phase 3 and only come once phase 4 starts.
		Assert.Null(Play.Ahead("obstacle_stone"));
		string status = Play.Run("wait 30.5");
		Assert.Contains("Phase 4", status);
		// The phase 4 gravity is 9.81 turned 30 degrees: 9.81 × sin 30° ≈ 4.91 sideways and 9.81 ×
		// cos 30° ≈ 8.5 down.
		Assert.Contains("gravity (-4.91, -8.5, 0)", status);
		Play.Until(() => Play.Ahead("obstacle_stone") != null, 30);
		Transform lighting = Levels.pool.lighting.transform;
		Play.Until(() => lighting.childCount > 0, 2);
		Material bolt = lighting.GetChild(0).GetComponent<Renderer>().material;
		Play.Run("wait 0.5");
		// The bolt's texture is read after half a second, once it has been set to a bolt_ frame.
		Assert.StartsWith("bolt_", bolt.mainTexture.name);
		Play.Until(() => lighting.childCount == 0, 5);
	}

	[Fact]
	public void ObstacleMetBreaksAndGoesBackAndStoneEndsTheGame ()
	{
		Play.Start("game");
		Play.Run("wait 1");
		Play.Until(() => Play.Ahead("obstacle_obj") != null, 3);
		GameObject obstacle = Play.Ahead("obstacle_obj");
		Play.SteerTo(obstacle);
		Transform piece = obstacle.transform.GetChild(2).GetChild(0);
		// Child 2 of an obstacle holds the broken pieces and child 0 the whole shape, so meeting
		// the obstacle swaps which one is shown.
		Play.Until(() => obstacle.transform.GetChild(2).gameObject.activeSelf, 3);
		Assert.False(obstacle.transform.GetChild(0).gameObject.activeSelf);
		Assert.Contains("sounds played: obstacle_break", Play.Run("wait 0.5"));
		Assert.True(piece.localPosition.z > 2);
		Play.Until(() => !obstacle.activeSelf, 3);
		// When the obstacle goes back to the pool its pieces are reset to their start position and
		// made kinematic again, ready for the next use.
		Assert.Equal(Vector3.zero, piece.localPosition);
		Assert.True(piece.GetComponent<Rigidbody>().isKinematic);

		Play.HitByStone();
		Transform player = Levels.player.transform;
		Assert.False(player.GetChild(0).gameObject.activeSelf);
		// A stone hit hides the player's child 0 and shows children 5 and 6.
		Assert.True(player.GetChild(5).gameObject.activeSelf && player.GetChild(6).gameObject.activeSelf);
		Assert.EndsWith("stone_collision", Play.Run("wait 0.1").Split('\n').First(l => l.StartsWith("sounds")));
	}

	[Fact]
	public void GameOverShowsTheScoreKeepsABeatenMaxAndGoesHome ()
	{
		Play.Start("game");
		PlayerPrefs.SetInt("maxScore", 999999);
		// The game level, index 2, is restarted so that it starts with the saved 999999 in place;
		// Play.Start would clear it.
		Host.Start(2);
		Play.HitByStone();
		Assert.Contains("GAME OVER  ", Play.Run("wait 0.1"));
		Assert.False(Levels.ui.scoreUIL.gameObject.activeSelf);
		Assert.True(Levels.player.transform.GetChild(3).GetComponent<TrailRenderer>().enabled);
		Play.Run("wait 0.2");
		Assert.False(Levels.player.transform.GetChild(3).GetComponent<TrailRenderer>().enabled);
		Assert.False(GameObject.Find("player_dummy").transform.GetChild(0).GetComponent<TrailRenderer>().enabled);
		// The message read 1.7 s after the hit shows the run's score and the unbeaten saved
		// maximum.
		Assert.Contains("GAME OVER " + Levels.ui.scoreUIL.text + " Max Score: 999999", Play.Run("wait 1.4"));
		Assert.InRange(PlayerController.playerSpeed, 0, .04f);
		Assert.Equal(999999, PlayerPrefs.GetInt("maxScore"));
		Assert.StartsWith("level home_page (1)", Play.Run("wait 2.5"));

		PlayerPrefs.SetInt("maxScore", 1);
		Play.Run("press StartPlay");
		Play.HitByStone();
		string score = Levels.ui.scoreUIL.text;
		// One 1.7 s wait covers the same span as the 0.1, 0.2 and 1.4 s waits of the first round.
		// A score above the saved 1 is shown as the maximum and saved.
		Assert.Contains("GAME OVER " + score + " Max Score: " + score, Play.Run("wait 1.7"));
		Assert.Equal(int.Parse(score), PlayerPrefs.GetInt("maxScore"));
	}

	[Fact]
	public void CamerasFollowAndEaseToEachPhaseAndTheSecondCopies ()
	{
		Play.Start("game", seed: 2);
		Transform main = Camera.main.transform, second = GameObject.Find("secondry_camera").transform;
		Assert.Contains("camera roll 0, offset (0, 0.5, -6)", Play.Run("wait 1"));
		// At 92.2 s the camera is still easing toward the phase's 330 degree roll, so it reads
		// between 331 and 359; three seconds later it shows 330.
		Play.Run("wait 91.2");
		Assert.InRange(main.localEulerAngles.z, 331, 359);
		Assert.Contains("camera roll 330, offset (0, 0.5, -6)", Play.Run("wait 3"));
		Assert.Contains("camera roll 0, offset (0.5, 0.8, -6)", Play.Run("wait 30"));
		// The second camera is checked against the main one on x, y and angles only, not on z.
		Assert.Equal(main.position.x, second.position.x);
		Assert.Equal(main.position.y, second.position.y);
		Assert.Equal(main.localEulerAngles, second.localEulerAngles);
	}

	[Fact]
	public void SparkPoolTurnsOnItsSparksInTurn ()
	{
		Play.Start("game");
		Transform sparks = GameObject.Find("SparkPool").transform;
		Play.Run("press GetSpark");
		Assert.True(sparks.GetChild(0).gameObject.activeSelf);
		Assert.False(sparks.GetChild(1).gameObject.activeSelf);
		// The second press turns on the next spark, index 1, instead of the first again.
		Play.Run("press GetSpark");
		Assert.True(sparks.GetChild(1).gameObject.activeSelf);
	}

	[Fact]
	public void InventoryEquipsAttachesShowsAndSwapsItems ()
	{
		Play.Start("character");
		string status = Play.Run("wait 0.1");
		Assert.Contains("slot_Head: Helmet\n", status);
		Assert.Contains("slot_RightHand: Sword\n", status);
		Assert.Contains("point_Head carries helmet", status);
		Assert.Null(GameObject.Find("character").GetComponent<EquipItems>());
		// Items are compared as arrays in slot enum order, so a change in any one slot makes them
		// differ.
		InvGameItem[] worn = Enum.GetValues<InvBaseItem.Slot>().Select(Levels.equipment.GetItem).ToArray();
		Play.Run("click EquipRandomItem");
		Assert.NotEqual(worn, Enum.GetValues<InvBaseItem.Slot>().Select(Levels.equipment.GetItem).ToArray());

		// A click on a filled slot with an empty hand lifts its item into the hand and takes it
		// off its point. A click on storage_2 then puts it there and empties the hand.
		status = Play.Run("click slot_Head");
		Assert.Contains("in hand: Helmet", status);
		Assert.DoesNotContain("point_Head carries", status);
		status = Play.Run("click storage_2");
		Assert.Contains("storage_2: Helmet\n", status);
		Assert.Contains("in hand: nothing", status);
	}
}
