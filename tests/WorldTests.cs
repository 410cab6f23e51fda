/*
 * Checks the world's mechanics the same way: movement, camera pitch, crouching, doors, hiding in
 * the closet and bed, blinking, the panic stages, the goatman's patrol and vision, monster
 * contact, rising heads and the camera filters. Most tests start from the checkpoint, move the
 * player with Play.Walk or place it directly, run timed waits, then read positions, tags,
 * GlobalVariables and component fields. Positions are compared with Play.Near to 0.01 units or
 * with Assert.Equal, which goes through the Vector3 and Quaternion equality tolerances. Only the
 * filter test builds its own camera and reads a private field by reflection.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The world's jobs, played from the example's commands on the levels that it builds.
public class WorldTests
{
	/// <summary>
	/// eulerAngles reports x from 0 to 360, so a value over 180 is shifted down by 360: a reading
	/// of 275 becomes -85, the look-up direction.
	/// </summary>
	static float Pitch => Camera.main.transform.eulerAngles.x > 180 ? Camera.main.transform.eulerAngles.x - 360 : Camera.main.transform.eulerAngles.x;

	[Fact]
	public void AxesMoveAndTurnThePlayerShiftRunsControlCrouches ()
	{
		Play.Start(true);
		// From the checkpoint at (-3, 1.1, 5), one second backward ends at z 4, a walk speed of
		// one unit per second; a +1 quarter turn then faces +x, so one second forward reaches x
		// -2.
		Play.Walk(0, -1, 0);
		Play.Near(new Vector3(-3, 1.1f, 4), Play.Player.position);
		Play.Walk(1, 1, 0);
		Play.Near(new Vector3(-2, 1.1f, 4), Play.Player.position);
		Assert.Equal(90, Play.Player.eulerAngles.y, 3);
		// Positive Mouse Y lowers the pitch; the test expects -85 after one second that way and 70
		// after two seconds the other way.
		Play.Run("axis Mouse Y 1; wait 1");
		Assert.Equal(-85, Pitch, 3);
		Play.Run("axis Mouse Y -1; wait 2; axis Mouse Y 0");
		Assert.Equal(70, Pitch, 3);
		// With smoothing off, 0.25 s of Mouse Y 1 takes the pitch from 70 to 40, a change of 30
		// degrees checked to three places.
		GlobalVariables.MouseSmoothing = false;
		Play.Run("axis Mouse Y 1; wait 0.25; axis Mouse Y 0");
		Assert.Equal(40, Pitch, 3);
		// Running prints the run sound and moves the camera away from its rest position, which
		// returns to zero once running stops.
		Assert.Contains("sound: run", Play.Run("press LeftShift; axis Vertical 1; wait 2"));
		float x = Play.Player.position.x;
		Assert.NotEqual(Vector3.zero, Camera.main.transform.localPosition);
		Play.Run("wait 1; axis Vertical 0; release LeftShift; wait 0.1");
		// x is sampled after 2 s of running and again after one more second plus 0.1 s standing,
		// so a gain of 3 to one decimal means about 3 units per second, three times the walk.
		Assert.Equal(3, Play.Player.position.x - x, 1);
		Assert.Equal(Vector3.zero, Camera.main.transform.localPosition);
		// A press and release of LeftControl toggles crouching: the player drops to y 0.34-0.4,
		// and the second toggle below stands it back at 1.1-1.16.
		Play.Run("press LeftControl; release LeftControl; wait 1");
		Assert.InRange(Play.Player.position.y, 0.34f, 0.4f);
		x = Play.Player.position.x;
		// While crouched, one second with Shift held and one without cover only 0.55-0.65 units,
		// less than a single second of walking.
		Play.Run("press LeftShift; axis Vertical 1; wait 1; release LeftShift; wait 1; axis Vertical 0");
		Assert.InRange(Play.Player.position.x - x, 0.55f, 0.65f);
		Play.Run("press LeftControl; release LeftControl; wait 1");
		Assert.InRange(Play.Player.position.y, 1.1f, 1.16f);
	}

	[Fact]
	public void WithoutControlNothingMoves ()
	{
		// Without the checkpoint control is off during the intro, so with every axis held the
		// player stays at (0, 1.1, 8) and the camera rotation matches within the quaternion dot
		// tolerance.
		Play.Start(false);
		Quaternion look = Camera.main.transform.rotation;
		Play.Run("axis Vertical 1; axis Mouse X 1; axis Mouse Y 1; wait 1");
		Play.Near(new Vector3(0, 1.1f, 8), Play.Player.position);
		Assert.Equal(look, Camera.main.transform.rotation);
	}

	[Fact]
	public void DoorOpensThenShutsAfterThePause ()
	{
		Play.Start(true);
		// Turns left, steps 0.7 s back and 21 s left to stand at DoorAL.
		Play.Walk(-1, -0.7f, -21);
		// The second click comes one second after the first and prints no shut, so a click this
		// soon is ignored; only the click after that closes the door.
		string said = Play.Run("click 1; wait 1; click 1; wait 1.1");
		Assert.Contains("animation: Door_Open", said);
		Assert.Contains("sound: door_open", said);
		Assert.DoesNotContain("Door_Shut", said);
		Assert.True(Play.Find("DoorAL").GetComponent<Door>().opened);
		said = Play.Run("click 1; wait 1");
		Assert.Contains("animation: Door_Shut", said);
		Assert.Contains("sound: door_close", said);
		Assert.False(Play.Find("DoorAL").GetComponent<Door>().opened);
	}

	[Fact]
	public void ClosetHidesThePlayerUntilTheNextRightClick ()
	{
		Play.Start(true);
		// Inside the closet the player sits at (5, 1.1, -8.6) with its tag cleared, which keeps it
		// out of the vision cone's tag check, and walking moves nothing.
		Play.Walk(1, 7, 14);
		string said = Play.Run("click 1; wait 10");
		Assert.Contains("animation: OpenCloset", said);
		Assert.Contains("animation: CloseCloset", said);
		Play.Near(new Vector3(5, 1.1f, -8.6f), Play.Player.position);
		Assert.Equal("Untagged", Play.Player.tag);
		Play.Walk(0, 1, 1);
		Play.Near(new Vector3(5, 1.1f, -8.6f), Play.Player.position);
		// The next right click lets the player out at a fixed spot, with the tag, movement and the
		// closet's collider restored.
		Assert.Contains("animation: OpenCloset", Play.Run("click 1; wait 10"));
		Play.Near(new Vector3(3.4957f, 1.1f, -9.1327f), Play.Player.position);
		Assert.Equal("Player", Play.Player.tag);
		Assert.True(GlobalVariables.WASDControl && Play.Find("Closet").GetComponent<Collider>().enabled);
	}

	[Theory]
	[InlineData(-14.7f, -8.8f)]
	[InlineData(-15.3f, -11.2f)]
	public void BedHidesThePlayerAndLetsItOutOnTheNearerSide (float walk, float side)
	{
		// The walk distance decides which side the player stood on: 14.7 s leaves on z -8.8, 15.3
		// s on z -11.2; under the bed the player lies at y 0.3 with movement and the bed's
		// collider off.
		Play.Start(true);
		Play.Walk(-1, 0.5f, walk);
		Play.Run("click 1; wait 10");
		Play.Near(new Vector3(-5, 0.3f, -10), Play.Player.position);
		Assert.False(GlobalVariables.WASDControl || Play.Find("Bed").GetComponent<Collider>().enabled);
		Assert.Equal("Untagged", Play.Player.tag);
		Play.Run("click 1; wait 10");
		Play.Near(new Vector3(-5, Play.Player.position.y, side), Play.Player.position);
		Assert.True(GlobalVariables.WASDControl && Play.Find("Bed").GetComponent<Collider>().enabled);
		Assert.Equal("Player", Play.Player.tag);
	}

	[Fact]
	public void BlinkMissesWhatIsNoHallucinationAndFlashesWhenPanicIsOver ()
	{
		Play.Start(true);
		// With nothing hallucinated in view, the blink plays, unblinks within 1.3 s and prints a
		// miss on the goat.
		Assert.Contains("animation: Blinking", Play.Run("click 0; wait 0.1"));
		string said = Play.Run("wait 1.2");
		Assert.Contains("animation: UnBlink", said);
		Assert.Contains("missed!Goat", said);
		// Panic 99 is set after the first blink; the next blink leaves the posterize filter
		// between 15 and 25 levels.
		GlobalVariables.panic = 99;
		Play.Run("wait 0.5; click 0; wait 1.3");
		Assert.InRange(Camera.main.GetComponent<CC_Posterize>().levels, 15, 25);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void HangedManNearbyLoadsTheGameOverUnlessBlinkedAway (bool blink)
	{
		Play.Start(true);
		// A half turn, 16 s forward and 7 s left bring the player near the hanged man, which
		// starts the heartbeat, the panic sound and motion blur during the walk.
		string said = Play.Walk(2, 16, -7);
		Assert.Contains("animation: CamHeartBeat", said);
		Assert.Contains("sound: panic", said);
		Assert.True(Camera.main.GetComponent<MotionBlur>().enabled);
		// A blink within 1.3 s removes it, after which no game over arrives in the next 16 s;
		// without the blink level 2 loads.
		if (blink)
			Assert.Contains("touche!", Play.Run("click 0; wait 1.3"));
		Assert.Equal(!blink, Play.Run("wait 16").Contains("level 2 loaded"));
	}

	// Panic 2 loads the game over once the blur has grown for about 12 s, panic 3 sooner, once its sound has ended.
	[Theory]
	[InlineData(1, 20, 0)]
	[InlineData(2, 12, 16)]
	[InlineData(3, 5, 7)]
	public void EachPanicValuePicksItsStage (int panic, float notBefore, float loadedBy)
	{
		// notBefore and loadedBy count seconds from the start: the waits cover 1 s, then notBefore
		// - 1, then the rest. Only panic 1 posterizes below 70 levels, while 2 and 3 start the
		// heartbeat and push blur above 0.8. For panic 1 loadedBy is 0, so the last wait is -20
		// and the test expects no load from it.
		Play.Start(true);
		GlobalVariables.panic = panic;
		string said = Play.Run("wait 1");
		Assert.Equal(panic == 1, Camera.main.GetComponent<CC_Posterize>().levels < 70);
		Assert.Equal(panic != 1, said.Contains("animation: CamHeartBeat"));
		Assert.Equal(panic != 1, Camera.main.GetComponent<MotionBlur>().blurAmount > 0.8f);
		Assert.DoesNotContain("level 2 loaded", Play.Run($"wait {notBefore - 1}"));
		Assert.Equal(panic != 1, Play.Run($"wait {loadedBy - notBefore}").Contains("level 2 loaded"));
	}

	[Fact]
	public void EvilBallRollsToTheSmokeWallAndIsGoneOnceTheGoatHasSpoken ()
	{
		Play.Start(false);
		// After the intro the ball rolls for 16 s to z -12.5 or beyond, shaking the camera, with
		// the smoke trail sitting exactly on it and the invisible wall on.
		Play.Run(Play.Intro);
		Transform ball = Play.Find("EvilBall").transform;
		Assert.Contains("animation: PlayerCamShake", Play.Run("wait 16"));
		Assert.True(ball.position.z <= -12.5f);
		Assert.Equal(ball.position, Play.Find("SmokeTrail").transform.position);
		Assert.True(Play.Find("InvisibleWall").GetComponent<Collider>().enabled);
		Assert.True(Play.Find("InteractionBar"));
		// A second Play.Start in the same test restarts from the checkpoint, where ball and trail
		// are gone within 0.1 s, the wall is off, the first door solid and the goatman's patrol
		// on.
		Play.Start(true);
		Play.Run("wait 0.1");
		Assert.False(Play.Find("EvilBall") || Play.Find("SmokeTrail"));
		Assert.False(Play.Find("InvisibleWall").GetComponent<Collider>().enabled);
		Assert.True(Play.Find("FirstDoor").GetComponent<Collider>().enabled);
		Assert.True(Play.Find("Goatman").GetComponent<EvilHang>().enabled);
	}

	[Fact]
	public void GoatmanPatrolsThroughDoorsAndRaisesTheAlertOnSeeingThePlayer ()
	{
		Play.Start(true);
		// Left alone from the checkpoint for 24 s, the goatman looks around, walks and opens
		// DoorBR.
		string said = Play.Run("wait 24");
		Assert.Contains("animation: LookAround", said);
		Assert.Contains("animation: Walk", said);
		Assert.Contains("sound: door_open", said);
		Assert.True(Play.Find("DoorBR").GetComponent<Door>().opened);
		Play.Start(true);
		// Running 1 s right and then 8 s backward brings the player into the goatman's view:
		// alert, heartbeat, movement off and the eyes tracking.
		said = Play.Run("press LeftShift; axis Horizontal 1; wait 1; axis Horizontal 0; axis Vertical -1; wait 8; axis Vertical 0; release LeftShift");
		Assert.Contains("animation: Alert", said);
		Assert.Contains("animation: CamHeartBeat", said);
		Assert.False(GlobalVariables.WASDControl);
		Assert.True(Play.Find("LeftEye").GetComponent<LookAtPlayer>().enabled);
		Transform goatman = Play.Find("Goatman").transform;
		Vector3 seen = Play.Player.position, from = goatman.position;
		// Waits in 0.01 s steps, at most 300 of them, until the goatman leaves its spot; the
		// position compare uses the 1e-5 tolerance of Vector3 ==.
		for (int frame = 0; frame < 300 && goatman.position == from; frame++)
			Play.Run("wait 0.01");
		// It then stands 0.7 units from where the player was seen, measured at floor height y 0,
		// and level 2 loads within 3.1 s.
		Assert.Equal(0.7f, Vector3.Distance(goatman.position, new Vector3(seen.x, 0, seen.z)), 3);
		Assert.Contains("level 2 loaded", Play.Run("wait 3.1"));
	}

	[Theory]
	[InlineData(-21, "Player", true)]
	[InlineData(-10, "Player", false)]
	[InlineData(-14, "Player", true)]
	[InlineData(-21, "Untagged", false)]
	public void VisionConeSeesATaggedPlayerAheadOrClose (float z, string tag, bool seen)
	{
		// The player is placed on x 0 in the goatman's corridor: z -21 and -14 are seen, -10 is
		// not, and an untagged player at -21 is not. The eyes follow only when it is seen, ending
		// within one degree of the player after 0.5 s.
		Play.Start(true);
		Play.Player.position = new Vector3(0, 1.1f, z);
		Play.Player.tag = tag;
		Play.Run("wait 0.1");
		Assert.Equal(seen, Play.Find("Goatman").GetComponent<EvilHang>().alert);
		Transform eye = Play.Find("RightEye").transform;
		Assert.Equal(seen, eye.GetComponent<LookAtPlayer>().enabled);
		Play.Run("wait 0.5");
		Assert.Equal(seen, Vector3.Angle(eye.forward, Play.Player.position - eye.position) < 1);
	}

	[Theory]
	[InlineData(9, true)]
	[InlineData(0, false)]
	public void TouchingAMonsterThrowsThePlayerOut (int layer, bool thrown)
	{
		Play.Start(true);
		// On layer 9 the goatman throws a player placed at z -16 to y -500 with control off, and
		// level 2 loads within 3.1 s; on layer 0 nothing happens.
		Play.Find("Goatman").layer = layer;
		Play.Player.position = new Vector3(0, 1.1f, -16);
		Play.Run("wait 0.05");
		Assert.Equal(thrown, Play.Player.position.y == -500);
		Assert.Equal(!thrown, GlobalVariables.playerControl);
		Assert.Equal(thrown, Play.Run("wait 3.1").Contains("level 2 loaded"));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ScreamHeadRisesThenHoversTwoMetresFromThePlayer (bool friendly)
	{
		Play.Start(true);
		Play.Walk(1, 7.3f, -5);
		// The head is reached through Memory2's Treasures component, and isFriendly is set before
		// the click that raises it.
		ScreamHead head = Play.Find("Memory2").GetComponent<Treasures>().screamHead.GetComponent<ScreamHead>();
		head.isFriendly = friendly;
		// Two seconds in, it is still rising with black smoke between y 0.1 and 1.6; eight seconds
		// later the smoke is off and it holds 2 ± 0.05 units from the player, with a heartbeat
		// only when it is not friendly.
		Play.Run("click 1; wait 2");
		Assert.True(head.blackSmoke.emit);
		Assert.InRange(head.transform.position.y, 0.1f, 1.6f);
		string said = Play.Run("wait 8");
		Assert.False(head.blackSmoke.emit);
		Assert.InRange(Vector3.Distance(head.transform.position, Play.Player.position), 1.95f, 2.05f);
		Assert.Equal(!friendly, said.Contains("animation: CamHeartBeat"));
	}

	[Fact]
	public void GoatTurnsToThePlayer ()
	{
		Play.Start(true);
		// After 7 s the goat faces the player to within one degree.
		Play.Run("wait 7");
		Transform goat = Play.Find("Goat").transform;
		Assert.InRange(Vector3.Angle(goat.forward, Play.Player.position - goat.position), 0, 1);
	}

	[Fact]
	public void ColorfulFiltersPushTheirSettingsAndSwitchOffWithoutAShader ()
	{
		// Builds its own camera object instead of loading a level, so Play.Start is not called.
		GameObject camera = new GameObject("FilterCamera");
		camera.AddComponent<Camera>();
		(CC_Base filter, string property, object value)[] expected = {
			(camera.AddComponent<CC_BleachBypass>(), "_amount", 1f),
			(camera.AddComponent<CC_DoubleVision>(), "_displace", new Vector2(0.7f / 1920, 0)),
			(camera.AddComponent<CC_FastVignette>(), "_sharpness", 0.1f),
			(camera.AddComponent<CC_Led>(), "_scale", 80f),
			(camera.AddComponent<CC_PhotoFilter>(), "_rgb", new Color(1, 0.5f, 0.2f, 1)),
			(camera.AddComponent<CC_Pixelate>(), "_scale", 80f),
			(camera.AddComponent<CC_Posterize>(), "_levels", 4f),
			(camera.AddComponent<CC_RadialBlur>(), "_amount", 0.1f),
			(camera.AddComponent<CC_RGBSplit>(), "_rgbShiftAngleCos", 1f),
			(camera.AddComponent<CC_Sharpen>(), "_px", 1f / 1920),
			(camera.AddComponent<CC_Threshold>(), "_threshold", 128 / 255f),
			(camera.AddComponent<CC_Vibrance>(), "_amount", 0f) };
		// Every listed filter gets the shader; the extra CC_Threshold added next gets none.
		foreach ((CC_Base filter, string _, object _) in expected)
			filter.shader = Shader.Find("Colorful");
		CC_Threshold unshaded = camera.AddComponent<CC_Threshold>();
		// One engine frame lets each filter write its settings into its private _material, which
		// is read here by reflection.
		Engine.Frame();
		FieldInfo field = typeof(CC_Base).GetField("_material", BindingFlags.NonPublic | BindingFlags.Instance);
		foreach ((CC_Base filter, string property, object value) in expected)
		{
			Material material = (Material)field.GetValue(filter);
			// Floats are compared to five decimals; the colour is read with GetColor and the
			// Vector2 with GetVector.
			if (value is float f)
				Assert.Equal(f, material.GetFloat(property), 5);
			else
				Assert.Equal(value, value is Color ? material.GetColor(property) : material.GetVector(property));
		}
		// The fast vignette also writes _darkness 0.6, and the filter without a shader switches
		// itself off.
		Assert.Equal(0.6f, ((Material)field.GetValue(expected[2].filter)).GetFloat("_darkness"), 5);
		Assert.False(unshaded.enabled);
		// DestroyImmediate removes the camera from the engine's object list at once, so finds in
		// later tests do not see it.
		Object.DestroyImmediate(camera);
	}
}
