/*
 * Plays the story from start to credits and game over through Play's command strings, checking
 * printed lines such as "text:", "animation:" and "level N loaded" along with GlobalVariables and
 * objects found by name. Each test first calls Play.Start, which resets the prefs file, the random
 * seed, input and level 0, either from the intro or from the saved checkpoint; all tests share
 * this static state, which is why the assembly turns off parallel runs. Each Play.Run returns only
 * what its own commands printed and fails on any exception text, and the waits set when each check
 * looks.
 */
using UnityEngine;
using Xunit;

// The story's jobs, played from the example's commands on the levels that it builds.
public class StoryTests
{
	[Fact]
	public void IntroPlaysToControlAndThenRaisesTheFirstWall ()
	{
		// Starting without the checkpoint runs the intro, and each step checks only the slice of
		// output its own Play.Run produced.
		Play.Start(false);
		string said = Play.Run("click 0; wait 8");
		Assert.Contains("animation: Door_Open", said);
		Assert.Contains("text: They earned it.", said);
		// The second click lands on a line that is still fading in: the lines go on in order.
		said = Play.Run("click 0; wait 1.3; click 0; wait 3; click 0; wait 3");
		Assert.Contains("text: I told them to stop.", said);
		Assert.Contains("text: Now it's too late.", said);
		Assert.Contains("text: There is one last person / I have to kill.", said);
		said = Play.Run("click 0; wait 10");
		Assert.Contains("animation: SeeYou", said);
		Assert.Contains("animation: Door_Slam", said);
		Assert.Contains("text: Press Shift to run.", said);
		// Between the intro's end and the final click the interaction bar is not in the scene and
		// control stays off.
		Assert.False(Play.Find("InteractionBar"));
		// Assert.Equal goes through Vector3.Equals, which accepts a distance under 1e-5, so the
		// player's position after the slam must match to about five decimals, e.g. z 14.10922.
		Assert.Equal(new Vector3(0, 1.1f, 14.10922f), Play.Player.position);
		Assert.False(GlobalVariables.playerControl);
		// Control returns only after one more click; the first wall's collider is still off right
		// after it and is on 2.5 s later.
		Play.Run("click 0; wait 1");
		Assert.True(GlobalVariables.playerControl);
		Assert.True(Camera.main.GetComponent<CamBobbing>().enabled);
		Assert.False(Play.Find("FirstWall").GetComponent<Collider>().enabled);
		Play.Run("wait 2.5");
		Assert.True(Play.Find("FirstWall").GetComponent<Collider>().enabled);
	}

	[Fact]
	public void GoatsFirstTalkSavesTheCheckpointAndStartsTheGoatman ()
	{
		Play.Start(false);
		// Play.Intro is the click-and-wait chain of the first test, ending with control; the walk
		// then goes 9.1 s backward and 3 s left with no turn to reach the goat before Play.Talk.
		Play.Run(Play.Intro);
		Play.Walk(0, -9.1f, -3);
		string said = Play.Run(Play.Talk);
		foreach (string line in new[] { "Don't let him see you.", "Hide if you hear him coming.", "Blink if you lose sanity.",
			"Collect items with / cherished memories.", "Bring them back to me.", "I will kill him for you.", "Left click to blink / the hallucinations away." })
			Assert.Contains("text: " + line, said);
		// The first talk writes Checkpoint 1 into PlayerPrefs, the value that Play.Start(true)
		// presets for the later tests.
		Assert.Equal(1, PlayerPrefs.GetInt("Checkpoint"));
		Assert.True(GlobalVariables.playerControl && GlobalVariables.canBlink);
		Assert.False(Play.Find("EvilBall"));
		Assert.True(Play.Find("Goatman").GetComponent<EvilHang>().enabled);
		Assert.Contains("animation: LookAround", said);
	}

	[Fact]
	public void NewStartAfterTheCheckpointSkipsTheIntro ()
	{
		// No command runs before these checks, yet with Checkpoint preset the player already
		// stands at (-3, 1.1, 5) with control and blinking, so the intro is skipped during
		// Play.Start itself.
		Play.Start(true);
		Assert.Equal(new Vector3(-3, 1.1f, 5), Play.Player.position);
		Assert.True(GlobalVariables.playerControl && GlobalVariables.canBlink);
		Assert.Equal(new Vector3(0, 1.14f, 0), Play.Find("ClickToEnter").transform.localPosition);
	}

	[Fact]
	public void TakingAMemoryShowsItsLineAndTheGoatAsksForTheRest ()
	{
		Play.Start(true);
		// A +1 quarter turn faces the player toward +x (the yaw of 90 in WorldTests), so 7.3 s
		// forward and 3 s left lead from the checkpoint to Memory3.
		Play.Walk(1, 7.3f, -3);
		Assert.Contains("text: The doll I've had since my birth...", Play.Run("click 1; wait 1"));
		// Taking one memory leaves 9, and the goat's request below reads the same count.
		Assert.Equal(9, GlobalVariables.treasureLeft);
		Assert.False(Play.Find("Memory3"));
		// Turning back and walking the reverse route returns the player to the goat.
		Play.Walk(-1, -3, -7.3f);
		Assert.Contains("text: Bring me 9 more memories.", Play.Run("click 1; wait 1"));
	}

	[Theory]
	[InlineData(1, -7, "I used to play / football with my dad.", "MonsterHead")]
	[InlineData(2, -5, "We used this bone for studies...", "ScreamHead")]
	[InlineData(8, 7, "A picture of my grand father...", "DropHead")]
	public void ScaringMemoriesTakeMovementAndBlinkingAwayForAWhile (int id, float right, string line, string head)
	{
		// Each row names the memory id, the sideways walk in seconds that reaches it, its line and
		// the head it raises. The waits trace one timeline: at 0.2 s movement and blinking are
		// both off, by 2.7 s movement is back, by 6.2 s blinking, and a blink then removes the
		// head.
		Play.Start(true);
		Play.Walk(1, 7.3f, right);
		Assert.Contains("text: " + line, Play.Run("click 1; wait 0.2"));
		Assert.False(GlobalVariables.WASDControl || GlobalVariables.canBlink);
		Play.Run("wait 2.5");
		Assert.True(GlobalVariables.WASDControl);
		Assert.False(GlobalVariables.canBlink);
		Play.Run("wait 3.5");
		Assert.True(GlobalVariables.canBlink);
		Assert.False(Play.Find("Memory" + id));
		Assert.True(Play.Find(head));
		Assert.Contains("touche!", Play.Run("click 0; wait 1.5"));
		Assert.False(Play.Find(head));
	}

	[Fact]
	public void DrawerShowsItsMessageThenCostsOneSanityPointOnce ()
	{
		Play.Start(true);
		Play.Walk(-1, 1.3f, -2);
		Assert.Contains("text: Who are you?", Play.Run("click 1; wait 1"));
		Assert.Equal(91, GlobalVariables.sanity);
		// The second click on the same drawer prints no text and leaves sanity at 91, so both the
		// message and the cost come only once.
		Assert.DoesNotContain("text:", Play.Run("click 1; wait 1"));
		Assert.Equal(91, GlobalVariables.sanity);
	}

	[Fact]
	public void DrawerWithoutMessageCostsThePointAtOnce ()
	{
		Play.Start(true);
		// A drawer 12 s to the left instead of 2 has no message: the point is taken on the first
		// click with no text printed.
		Play.Walk(-1, 1.3f, -12);
		Assert.DoesNotContain("text:", Play.Run("click 1; wait 1"));
		Assert.Equal(91, GlobalVariables.sanity);
	}

	[Theory]
	[InlineData(0, "And I see you're struggling / against madness.")]
	[InlineData(20, "But you're sanity is unclear.")]
	[InlineData(70, "But I can see you lost / your sanity.")]
	[InlineData(45, "But your mind is far from sane.")]
	public void GoatsEndingDependsOnSanityAndLeadsToTheCredits (int sanity, string line)
	{
		// Each sanity value picks one of four lines; the rows are not in ascending order, and the
		// test pins only these four values.
		Play.Start(true);
		// Forcing treasureLeft to 0 lets the first click on the goat start the ending without
		// collecting anything.
		GlobalVariables.treasureLeft = 0;
		GlobalVariables.sanity = sanity;
		string said = Play.Run("click 1; wait 3; click 0; wait 3; click 0; wait 3; click 0; wait 3; click 0; wait 3; click 0; wait 3");
		Assert.Contains("text: I am pleased by your obedience.", said);
		Assert.Contains("text: " + line, said);
		Assert.Contains("text: Now close your eyes.", said);
		Assert.Contains("level 1 loaded: Credits", Play.Run("click 0; wait 3.5"));
	}

	[Fact]
	public void SafeDoorEndingOpensOnlyWithAllMemories ()
	{
		Play.Start(true);
		// The safe door lies 5 s right of the one-second walk used for the drawers; while memories
		// remain, a click there prints nothing.
		Play.Walk(-1, 1.3f, 5);
		Assert.DoesNotContain("text:", Play.Run("click 1; wait 3"));
		GlobalVariables.treasureLeft = 0;
		string said = Play.Run("click 1; wait 15");
		Assert.Contains("animation: Door_Open", said);
		// The third argument is decimal precision: the hanged body must stand at y 1.4 to three
		// places.
		Assert.Equal(1.4f, Play.Find("HangedEnd").transform.position.y, 3);
		Assert.Equal(new Vector3(0, 1.1f, 15.76902f), Play.Player.position);
		Assert.Contains("text: This is crazy!", said);
		said = Play.Run("click 0; wait 3; click 0; wait 3; click 0; wait 3; click 0; wait 3");
		Assert.Contains("text: The monsters, the goat / with his guts out...", said);
		Assert.Contains("text: Let's this end now.", said);
		Assert.Contains("level 1 loaded: Credits", Play.Run("click 0; wait 3.5"));
	}

	[Fact]
	public void CreditsRollThenTheLastClickOpensTheWebsite ()
	{
		Play.Start(true);
		// Loading by name jumps straight to the credits, skipping the main level's story.
		Application.LoadLevel("Credits");
		string said = Play.Run("wait 7; click 0; wait 1");
		Assert.Contains("text: Did you know drawers / messages changes endings?", said);
		Assert.Contains("text: Game made in two weeks / for the 7DFPS.", said);
		// A click at 7 s shows credit text but opens no URL; only after 120 s more does one click
		// open it.
		Assert.DoesNotContain("open URL", said);
		Assert.Contains("text: Thank you for playing!", Play.Run("wait 120"));
		Assert.Contains("open URL: http://studio.example/", Play.Run("click 0"));
	}

	[Fact]
	public void GameOverDoorLoadsTheMainLevelAgain ()
	{
		Play.Start(true);
		// Level 2 is loaded by index and prints the death line.
		Application.LoadLevel(2);
		Assert.Contains("text: You died.", Play.Run("wait 1.5"));
		Assert.Contains("animation: Door_Open", Play.Run("click 1; wait 1"));
		// 3.5 s after the door opens the main level has not loaded yet, no SendMessage went
		// unreceived and the fade overlay is partly dark at alpha 0.7 to 0.95; it loads within 1.5
		// s more.
		string said = Play.Run("wait 3.5");
		Assert.DoesNotContain("level 0", said);
		Assert.DoesNotContain("no receiver", said);
		Assert.InRange(Camera.main.GetComponent<CameraFade>().overlay.color.a, 0.7f, 0.95f);
		Assert.Contains("level 0 loaded: Main", Play.Run("wait 1.5"));
	}
}
