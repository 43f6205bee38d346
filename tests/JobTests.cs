using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job, from the level the job starts in.</summary>
public class JobTests
{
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
		Assert.NotEqual(0, GameObject.Find("BasePath").transform.localEulerAngles.z);

		PlayerPrefs.SetInt("scene", 2);
		PlayerPrefs.SetInt("sound", 1);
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
		Assert.Contains("music stopped", Play.Run("press SoundTap"));
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
	}

	[Fact]
	public void MenuTapsSlideTheMenuOpenThePageAndQuit ()
	{
		Play.Start("home_page");
		Play.Run("press ExitTap");
		Assert.Contains("menu at -500, exit popup hidden", Play.Run("wait 1"));
		Play.Run("press ExitPopupTap");
		Assert.Contains("menu at 0, exit popup shown", Play.Run("wait 1"));
		Play.Run("press InfoTap");
		Assert.Contains("menu at -500", Play.Run("wait 1"));
		Play.Run("press HelpTap");
		Assert.Contains("menu at 800, exit popup shown, help steps shown 1", Play.Run("wait 0.6"));
		Assert.Contains("opened http", Play.Run("press RateItTap"));
		Application.openedURL = null;
		Assert.Contains("opened http", Play.Run("press MoreGameTap"));
		Play.Run("press Quit");
		Assert.True(Host.quit);
	}

	[Fact]
	public void PlayTapFadesOutLoadsTheGameAndFadesIn ()
	{
		Play.Start("home_page");
		Play.Run("press PlayTap", "press PlayTap");
		Assert.Contains("level home_page (1), fade 0.", Play.Run("wait 0.3"));
		Assert.Contains("level game (2), fade 0.", Play.Run("wait 0.4"));
		Assert.StartsWith("level game (2)\n", Play.Run("wait 0.5"));
		Assert.Null(GameObject.Find("AutoFade"));
	}

	[Fact]
	public void ArrowsTapsAndTouchesTurnThePlayerThirtyDegreesEased ()
	{
		Play.Start("game");
		Assert.Contains("player angle 15,", Play.Run("key left"));
		Assert.Contains("player angle 30,", Play.Run("wait 0.5"));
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
		Assert.Equal(22, Enumerable.Range(0, bg.childCount).Count(i => bg.GetChild(i).gameObject.activeSelf));
		Transform[] out_ = Enumerable.Range(0, 8).Select(i => planes.GetChild(i)).Where(p => p.gameObject.activeSelf).ToArray();
		Assert.InRange(out_.Length, 3, 7);
		Assert.All(out_, p => Assert.InRange(p.position.z, -30, 40));
		Color before = out_[0].GetComponent<Renderer>().material.color;
		float spin = cube.localEulerAngles.z;
		Play.Run("wait 1");
		Assert.NotEqual(before, out_[0].GetComponent<Renderer>().material.color);
		Assert.NotEqual(spin, cube.localEulerAngles.z);
		Play.Run("wait 40");
		Assert.Equal(.42f, PlayerController.playerSpeed, 3);
	}
}
