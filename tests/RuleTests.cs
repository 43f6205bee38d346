/*
 * Tests that drive the game through Play and Host and then assert on scene state: skybox and fog,
 * played sounds, pooled stones, obstacle angles and equipment slots. Each test begins with
 * Play.Start.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests
{
	[Fact]
	public void SkyboxFollowsTheSceneAndSceneZeroTheHour ()
	{
		int hour = DateTime.Now.Hour;
		// Expected names are indexed by scene. Scene 0 picks by the current hour, so hour 16 gives
		// "sunset" and hour 6 gives "night", since the day range starts above 6.
		string[] expected = { hour > 6 && hour < 15 ? "day" : hour >= 15 && hour < 19 ? "sunset" : "night", "day", "night" };
		for (int scene = 0; scene < 3; scene++)
		{
			Play.Start("splash");
			PlayerPrefs.SetInt("scene", scene);
			Host.Start(1);
			Assert.Equal(expected[scene], RenderSettings.skybox.name);
			// The fog colour must sit at the same index in fogColors as the active skybox does in
			// skyBoxes.
			Assert.Equal(Levels.ui.fogColors[Array.IndexOf(Levels.ui.skyBoxes, RenderSettings.skybox)], RenderSettings.fogColor);
		}
	}

	[Fact]
	public void SoundOffKeepsCollisionSoundsSilent ()
	{
		Play.Start("splash");
		PlayerPrefs.SetInt("sound", 1);
		Host.Start(2);
		Play.Run("wait 1");
		Play.Until(() => Play.Ahead("obstacle_obj") != null, 3);
		GameObject obstacle = Play.Ahead("obstacle_obj");
		Play.SteerTo(obstacle);
		Play.Until(() => obstacle.transform.GetChild(2).gameObject.activeSelf, 3);
		Assert.Empty(Levels.player.GetComponent<AudioSource>().played);
	}

	[Fact]
	public void StoneInAnotherLaneMissesAndGoesBackToThePool ()
	{
		Play.Start("game", seed: 2);
		Play.Run("wait 92");
		GameObject stone = null;
		// A nonzero angle means the stone lies in a different lane than the player.
		Play.Until(() => (stone = Play.Ahead("obstacle_stone")) != null && Play.Angle(stone) != 0, 60);
		Play.Until(() => !stone.activeSelf, 6);
		Assert.False(Levels.player.IsGameOver());
		Assert.True(stone.GetComponent<Rigidbody>().isKinematic);
	}

	[Fact]
	public void RotatingObstacleTurnsThirtyDegreesFromItsOwnLane ()
	{
		Play.Start("game", seed: 2);
		Play.Run("wait 152.5");
		GameObject obstacle = null;
		Play.Until(() => (obstacle = Play.Ahead("obstacle_obj")) != null && obstacle.transform.position.z > 29, 3);
		float lane = Play.Angle(obstacle);
		for (int i = 0; i < 90; i++)
		{
			Host.Frame();
			// Adding 360 before the modulo keeps the difference non-negative across the wrap, so
			// lane 350 and angle 10 give 20.
			Assert.InRange((Play.Angle(obstacle) - lane + 360) % 360, 0, 30);
		}
		Assert.InRange((Play.Angle(obstacle) - lane + 360) % 360, 28, 30);
	}

	[Fact]
	public void ItemThatDoesNotFitItsSlotStaysInHand ()
	{
		Play.Start("character");
		Play.Run("wait 0.1", "click slot_RightHand");
		string status = Play.Run("click slot_Head");
		Assert.Contains("slot_Head: Helmet\n", status);
		Assert.Contains("in hand: Sword", status);
	}
}
