using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's levels and drives them as a player would.</summary>
static class Play
{
	public static void Start (string level, int seed = 1, bool firstLaunch = false)
	{
		Levels.Register();
		PlayerPrefs.DeleteAll();
		if (!firstLaunch) PlayerPrefs.SetInt("firstTime", 5);
		UnityEngine.Random.InitState(seed);
		UIItemSlot.draggedItem = null;
		Host.Start(Host.levels.FindIndex(l => l.Key == level));
	}

	public static string Run (params string[] commands)
	{
		string status = null;
		foreach (string c in commands) status = Program.Run(c);
		return status;
	}

	public static void Until (Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds * 30 && !done(); i++) Host.Frame();
		Assert.True(done(), "not within " + seconds + " s");
	}

	public static GameObject Find (string name, Transform under)
	{
		for (int i = 0; i < under.childCount; i++)
			if (under.GetChild(i).gameObject.name == name) return under.GetChild(i).gameObject;
		return null;
	}

	/// <summary>An obstacle or stone of the pool that is out and still ahead, far enough to steer to.</summary>
	public static GameObject Ahead (string tag)
	{
		Transform pool = Levels.pool.transform;
		for (int i = 0; i < pool.childCount; i++)
		{
			GameObject o = pool.GetChild(i).gameObject;
			if (o.activeSelf && o.tag == tag && o.transform.position.z > 15) return o;
		}
		return null;
	}

	/// <summary>The turn about z in whole degrees, 0 to 359.</summary>
	public static float Angle (GameObject o) { return (float)Math.Round(o.transform.localEulerAngles.z) % 360; }

	/// <summary>Steers to each stone that comes until one ends the game.</summary>
	public static void HitByStone ()
	{
		Until(() =>
		{
			GameObject stone = Ahead("obstacle_stone");
			if (stone != null && Angle(stone) != Angle(Levels.player.gameObject)) SteerTo(stone);
			return Levels.player.IsGameOver();
		}, 300);
	}

	/// <summary>Presses the arrow keys that turn the player to the lane of o.</summary>
	public static void SteerTo (GameObject o)
	{
		int steps = (int)Math.Round((Angle(o) - Angle(Levels.player.gameObject) + 720) / 30) % 12;
		for (int i = 0; i < (steps <= 6 ? steps : 12 - steps); i++) Run(steps <= 6 ? "key left" : "key right");
		Run("wait 0.5");
	}
}
