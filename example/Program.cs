// Starts the game: registers its three levels, loads the main level and plays it from typed
// commands, one a line, until the input ends.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main ()
	{
		Commands.Start();
		string line;
		// ReadLine gives null at the end of the input, and that ends the loop.
		while ((line = Console.ReadLine()) != null)
			Commands.Run(line);
	}
}

public static class Commands
{
	static readonly string[] axes = { "Horizontal", "Vertical", "Mouse X", "Mouse Y" };
	/// <summary>
	/// This keeps a second Start from adding the levels again; a second Start still reloads level
	/// 0.
	/// </summary>
	static bool registered;

	// Registers the levels in build order once, then loads the main level and runs its first frame.
	public static void Start ()
	{
		if (!registered)
		{
			Engine.AddLevel("Main", Levels.MainLevel);
			Engine.AddLevel("Credits", Levels.Credits);
			Engine.AddLevel("GameOver", Levels.GameOver);
			registered = true;
		}
		Application.LoadLevel(0);
		// LoadLevel only marks the level. The first frame builds it at its end, and the second
		// runs Start and Update on the new objects.
		Engine.Frame();
		Engine.Frame();
	}

	public static void Run (string line)
	{
		// Only click, press and release run a frame. Axis sets a value that holds for later
		// frames, and wait runs seconds × 60 frames, rounded, so wait 0.5 runs 30.
		string[] w = line.Trim().Split(' ');
		// This takes the words between the first and the last, so "axis Mouse X 0.5" gives "Mouse
		// X".
		string name = string.Join(" ", w.Skip(1).Take(w.Length - 2));
		if (w[0] == "click" && w.Length == 2 && (w[1] == "0" || w[1] == "1"))
		{
			Input.PressMouseButton(int.Parse(w[1]));
			Engine.Frame();
		}
		else if ((w[0] == "press" || w[0] == "release") && w.Length == 2 && Enum.TryParse(w[1], out KeyCode key) && key != KeyCode.None)
		{
			// Pressing a key already held, or releasing one not held, changes nothing, so no down
			// or up event is made.
			Input.SetKey(key, w[0] == "press");
			Engine.Frame();
		}
		else if (w[0] == "axis" && axes.Contains(name) && float.TryParse(w[w.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
			Input.SetAxis(name, value);
		else if (w[0] == "wait" && w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds >= 0)
			for (int i = 0; i < Math.Round(seconds * 60); i++)
				Engine.Frame();
		else if (w[0] == "show" && w.Length == 1)
			Show();
		else
			Engine.Print("unknown command: " + line + " (click N, press KEY, release KEY, axis NAME VALUE, wait SECONDS, show)");
	}

	static void Show ()
	{
		Transform player = GameObject.Find("Player").transform;
		// Angles above 180 are shown as negative, so 330 prints as -30.
		float pitch = Camera.main.transform.eulerAngles.x;
		Engine.Print($"level {Application.loadedLevel} player {player.position} yaw {player.eulerAngles.y:0} pitch {(pitch > 180 ? pitch - 360 : pitch):0}"
			+ $" panic {GlobalVariables.panic} sanity {GlobalVariables.sanity} treasureLeft {GlobalVariables.treasureLeft}"
			+ $" playerControl {GlobalVariables.playerControl} WASDControl {GlobalVariables.WASDControl} canBlink {GlobalVariables.canBlink}");
	}
}
