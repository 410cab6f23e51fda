using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's levels through its command code, as a user types them, and keeps what the game printed.
static class Play
{
	static StringWriter output;

	// A new start of the program: a fresh level 0, with or without the checkpoint saved.
	public static void Start (bool checkpoint)
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");
		File.Delete(PlayerPrefs.path);
		if (checkpoint)
			PlayerPrefs.SetInt("Checkpoint", 1);
		Random.seed = 7;
		Input.ResetInputAxes();
		Input.SetKey(KeyCode.LeftShift, false);
		Engine.Out = output = new StringWriter();
		Commands.Start();
	}

	// Runs commands separated by ';' and returns what they printed, which holds no script's exception.
	public static string Run (string commands)
	{
		int from = output.GetStringBuilder().Length;
		foreach (string command in commands.Split(';'))
			Commands.Run(command.Trim());
		string said = output.ToString().Substring(from);
		Xunit.Assert.DoesNotContain("Exception", said);
		return said;
	}

	public static string Output => output.ToString();
	public static GameObject Find (string name) => GameObject.Find(name);
	public static Transform Player => Find("Player").transform;

	public static void Near (Vector3 expected, Vector3 actual) => Xunit.Assert.True(Vector3.Distance(expected, actual) < 0.01f, actual + " is not " + expected);

	// Turns the player by a multiple of 90 degrees, then walks along its own axes for the given seconds.
	public static string Walk (int quarterTurns, float forward, float right)
	{
		string turn = quarterTurns == 0 ? "" : $"axis Mouse X {System.Math.Sign(quarterTurns)}; wait {0.75 * System.Math.Abs(quarterTurns)}; axis Mouse X 0; wait 0.1;";
		return Run(turn + $"axis Vertical {System.Math.Sign(forward)}; wait {System.Math.Abs(forward)}; axis Vertical 0;"
			+ $"axis Horizontal {System.Math.Sign(right)}; wait {System.Math.Abs(right)}; axis Horizontal 0; wait 0.1");
	}

	public const string Intro = "click 0; wait 8; click 0; wait 3; click 0; wait 3; click 0; wait 3; click 0; wait 10; click 0; wait 4";
	public const string Talk = "click 1; wait 20; click 0; wait 3; click 0; wait 3; click 0; wait 3; click 0; wait 3; click 0; wait 3; click 0; wait 12; click 0; wait 1";
}
