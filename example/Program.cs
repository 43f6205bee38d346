// The start: loads a level (the first argument may name it; splash by default), then runs one
// command a line from standard input and prints what the screen would show after each.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program
{
	static int Main (string[] args)
	{
		Levels.Register();
		// With no argument, index 0 is splash because Register lists it first; an unknown name
		// gives FindIndex's -1.
		int level = args.Length > 0 ? Host.levels.FindIndex(l => l.Key == args[0]) : 0;
		if (level < 0) { Console.Error.WriteLine("no level named " + args[0]); return 1; }
		Host.Start(level);
		// This first status comes before any frame, so no component has received Start yet.
		Console.WriteLine(Status());
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null) Console.WriteLine(Run(line));
		return 0;
	}

	/// <summary>Runs one command and a frame (wait: that many seconds of frames); an unknown one changes nothing.</summary>
	public static string Run (string line)
	{
		// Empty entries are dropped, so extra spaces don't count as words.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string verb = w.Length > 0 ? w[0] : "";
		float x = 0, y = 0;
		// && binds tighter than ||, so the number check applies to wait alone: "wait x" is
		// unknown, while press, click and key take any second word. tap and touch need two numbers
		// in the invariant culture, so "tap 1,5 2" fails.
		bool known = w.Length == 2 && (verb == "press" || verb == "click" || verb == "key" || verb == "wait" && Number(w[1], out x))
			|| w.Length == 3 && (verb == "tap" || verb == "touch") && Number(w[1], out x) && Number(w[2], out y);
		if (!known) return "unknown command: " + line + " (press METHOD, click NAME, key left|right, tap X Y, touch X Y, wait SECONDS)";
		switch (verb)
		{
			case "press":
				if (!Press(w[1])) return "no button for " + w[1];
				break;
			case "click":
				GameObject target = GameObject.Find(w[1]);
				if (target == null) return "nothing named " + w[1];
				// A UIItemSlot answers by swapping its item with the one in hand.
				target.SendMessage("OnClick");
				break;
			case "key":
				if (w[1] != "left" && w[1] != "right") return "key left or key right";
				Host.Key(w[1] == "left" ? KeyCode.LeftArrow : KeyCode.RightArrow);
				break;
			case "tap": Host.Tap(x, y); break;
			case "touch": Host.TouchBegan(x, y); break;
			case "wait":
				// At 30 frames a second, wait 1 runs 30 frames, wait 0.5 runs 15, and wait 0.01
				// rounds to 0 and runs none. It returns here, so no extra frame follows as for
				// other verbs.
				for (int i = 0; i < Math.Round(x * 30) && !Host.quit; i++) Host.Frame();
				return Status();
		}
		// One frame lets Update read the input queued by key, tap or touch; Host.Frame then clears
		// that input.
		Host.Frame();
		return Status();
	}

	static bool Number (string word, out float value)
	{
		return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	/// <summary>Calls the public method of that name on a component that the level's buttons are wired to.</summary>
	static bool Press (string method)
	{
		foreach (MonoBehaviour mb in Levels.buttons)
		{
			// Only a public instance method with no parameters matches. The first listed component
			// on an active object that has one wins, so UIManager's methods shadow same-named ones
			// further on.
			MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
			if (m == null || !mb.gameObject.activeInHierarchy) continue;
			m.Invoke(mb, null);
			return true;
		}
		return false;
	}

	/// <summary>The turn about z, in whole degrees from 0 to 359.</summary>
	static int Degrees (Transform t)
	{
		// Rounding before the modulo turns 359.6 into 360 and then 0, keeping the result within 0
		// to 359.
		return (int)Math.Round(t.localEulerAngles.z) % 360;
	}

	/// <summary>What the screen would show.</summary>
	public static string Status ()
	{
		StringBuilder s = new StringBuilder();
		GameObject fade = GameObject.Find("AutoFade");
		s.AppendFormat("level {0} ({1})", Application.loadedLevelName, Application.loadedLevel);
		// The AutoFade object exists only while a fade runs, and its alpha shows how far the fade
		// has got.
		if (fade != null) s.AppendFormat(", fade {0:0.00}", fade.GetComponent<AutoFade>().overlay.a);
		if (Host.quit) s.Append(", quit");
		s.AppendLine();
		string scene = Application.loadedLevelName;
		UIManager ui = Levels.ui;
		if (scene == "home_page")
		{
			s.AppendFormat("preview {0}, sound icon {1}, music {2}\n", ui.sprites.First(p => p.gameObject.activeSelf).gameObject.name,
				ui.sound_on.activeSelf ? "on" : "off", ui.audioSource.isPlaying ? "playing" : "stopped");
			s.AppendFormat("menu at {0}, exit popup {1}, help steps shown {2}\n", (int)Math.Round(ui.menu.transform.localPosition.y),
				ui.exit.activeSelf ? "shown" : "hidden", Enumerable.Range(0, 5).Count(i => ui.help.transform.GetChild(i).gameObject.activeSelf));
			s.AppendFormat("skybox {0}, backdrop turned {1}\n", RenderSettings.skybox.name, Degrees(GameObject.Find("BasePath").transform));
		}
		if (scene == "game")
		{
			PlayerController player = Levels.player;
			Transform pool = Levels.pool.transform, cam = Camera.main.transform;
			int obstacles = 0, broken = 0, stones = 0;
			for (int i = 0; i < pool.childCount; i++)
			{
				GameObject o = pool.GetChild(i).gameObject;
				if (!o.activeSelf) continue;
				// Stones are told by tag; other objects count as broken once child 2, their first
				// set of pieces, is active.
				if (o.tag == "obstacle_stone") stones++;
				else if (o.transform.GetChild(2).gameObject.activeSelf) broken++;
				else obstacles++;
			}
			s.AppendFormat("score {0}, {1}\n", ui.scoreUIL.text, Levels.phaseLabel.text);
			s.AppendFormat("player angle {0}, speed {1:0.000}\n", Degrees(player.transform), PlayerController.playerSpeed);
			s.AppendFormat("obstacles out {0}, broken {1}, stones out {2}, lightning {3}\n", obstacles, broken, stones, Levels.pool.lighting.transform.childCount);
			// The offset is the camera's position minus the player's.
			s.AppendFormat("camera roll {0}, offset {1}, gravity {2}\n", Degrees(cam), cam.position - player.transform.position, Physics.gravity);
			s.AppendFormat("sounds played: {0}\n", string.Join(", ", player.GetComponent<AudioSource>().played.Select(c => c.name)));
			if (ui.game_over.activeSelf)
				s.AppendFormat("GAME OVER {0} {1}\n", ui.yourScoreData.activeSelf ? ui.yourScoreData.GetComponent<UILabel>().text : "",
					ui.maxScoreOb.activeSelf ? ui.maxScoreOb.GetComponent<UILabel>().text : "");
		}
		if (scene == "character")
		{
			foreach (UIItemSlot slot in Levels.slots) s.AppendFormat("{0}: {1}\n", slot.gameObject.name, slot.label.text);
			// Every slot value is asked, and only slots that hold an item are printed.
			foreach (InvBaseItem.Slot slot in Enum.GetValues(typeof(InvBaseItem.Slot)))
			{
				InvGameItem item = Levels.equipment.GetItem(slot);
				if (item != null) s.AppendFormat("wears {0} {1} ({2}, level {3})\n", slot, item.name, item.quality, item.itemLevel);
			}
			foreach (InvAttachmentPoint point in Levels.points)
				if (point.transform.childCount > 0) s.AppendFormat("{0} carries {1}\n", point.gameObject.name, point.transform.GetChild(0).gameObject.name);
			s.AppendFormat("in hand: {0}\n", UIItemSlot.draggedItem != null ? UIItemSlot.draggedItem.name : "nothing");
		}
		if (Application.openedURL != null) s.AppendFormat("opened {0}\n", Application.openedURL);
		// Each line ends with a newline, so trimming removes only the last one.
		return s.ToString().TrimEnd('\n');
	}
}
