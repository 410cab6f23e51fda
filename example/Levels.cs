// Builds the game's three levels in code, as their scenes would hold them: the objects and
// components that the scripts look up, find by name or have wired into their public fields, with
// blank placeholder clips, shaders and materials. Level 0 lays out the hall (the first door, the
// goat, the memories, drawers, closet, bed and safe door) and, beyond the smoke wall, the goatman's
// house: a corridor A, B, C, D with rooms left and right.
using UnityEngine;

public static class Levels
{
	/// <summary>
	/// The player's object goes on this layer, and the interaction bar's mask is built from it as 1
	/// &lt;&lt; 17 = 131072, a mask with only this layer's bit set.
	/// </summary>
	const int PlayerLayer = 17;

	/// <summary>
	/// Rig sets these and the level builders read them afterwards, so Rig has to run first in each
	/// builder. Every call of Rig replaces them with the new level's rig.
	/// </summary>
	static GameObject player, camera, bar;
	static FPSController fps;
	static CameraScript camScript;
	static CamBobbing camBob;
	static Animation cameraAnimation;
	static TextMesh text;
	static Material textMaterial;
	static ParticleEmitter smokeText;

	/// <summary>
	/// The position is set after the parent, so x, y and z are local to the parent when one is
	/// given and world coordinates otherwise. A child made at 0, 0, 0 sits on its parent's origin,
	/// as each drawer does on its chest.
	/// </summary>
	static GameObject Make (string name, float x, float y, float z, Transform parent = null, int layer = 0)
	{
		GameObject go = new GameObject(name) { layer = layer };
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localRotation = Quaternion.identity;
		return go;
	}

	static GameObject Turned (GameObject go, float pitch, float yaw)
	{
		// These are world Euler angles with roll always zero, and they replace the identity
		// rotation that Make gave.
		go.transform.eulerAngles = new Vector3(pitch, yaw, 0);
		return go;
	}

	/// <summary>
	/// Physics.Raycast and the engine's trigger check both skip a collider that is built disabled,
	/// until something enables it.
	/// </summary>
	static Collider Box (GameObject go, float x, float y, float z, bool enabled = true)
	{
		Collider c = go.AddComponent<Collider>();
		c.size = new Vector3(x, y, z);
		c.enabled = enabled;
		return c;
	}

	// The first name is the default clip.
	static Animation Anim (GameObject go, float length, params string[] names)
	{
		Animation a = go.AddComponent<Animation>();
		foreach (string n in names)
			a.AddClip(new AnimationClip(n, length), n);
		// At least one name is needed, since names[0] is read. Every clip gets the same length.
		a.clip = a[names[0]].clip;
		return a;
	}

	static AudioSource Sound (GameObject go, string clip, float length)
	{
		AudioSource s = go.AddComponent<AudioSource>();
		s.clip = new AudioClip(clip, length);
		return s;
	}

	static Material Blank () => new Material(Shader.Find("Diffuse"));

	static T Filter<T> (string shader) where T : CC_Base, new()
	{
		// The effect goes on the camera field, so this works only once Rig has made the camera.
		T filter = camera.AddComponent<T>();
		filter.shader = Shader.Find(shader);
		return filter;
	}

	// The player's rig, the same in every level.
	static void Rig (float x, float z, float pitch)
	{
		// The player is pitched, not the camera. The camera is its child at its origin, so it
		// takes on that pitch.
		player = Turned(Make("Player", x, 1.1f, z, null, PlayerLayer), pitch, 0);
		player.tag = "Player";
		// The engine's trigger check tests this 0.6 × 2 × 0.6 box against enabled trigger
		// colliders, such as the goatman's.
		player.AddComponent<CharacterController>().size = new Vector3(0.6f, 2, 0.6f);
		fps = player.AddComponent<FPSController>();

		camera = Make("Main Camera", 0, 0, 0, player.transform);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		cameraAnimation = Anim(camera, 1, "CamIdle", "CamHeartBeat", "PlayerCamShake");
		Sound(camera, "run", 2);
		camScript = camera.AddComponent<CameraScript>();
		camScript.run = new AudioClip("run", 2);
		camScript.die = new AudioClip("die", 2);
		camScript.Mpanic = new AudioClip("panic", 6);
		camScript.posterize = Filter<CC_Posterize>("Colorful/Posterize");
		camScript.radialBlur = Filter<CC_RadialBlur>("Colorful/RadialBlur");
		camScript.motionBlur = camera.AddComponent<MotionBlur>();
		camScript.motionBlur.enabled = false;
		camBob = camera.AddComponent<CamBobbing>();
		camBob.enabled = false;
		// The overlay is black at alpha 0, so nothing shows until CameraFade gets fadeOut. It then
		// raises alpha by 1/180 a frame and reaches 1 after 180 frames, three seconds.
		camera.AddComponent<CameraFade>().overlay = new Material(Shader.Find("Unlit/Transparent")) { color = new Color(0, 0, 0, 0) };

		bar = Make("InteractionBar", 0, 0, 0, camera.transform);
		InteractionBar interaction = bar.AddComponent<InteractionBar>();
		interaction.clicToEnter = Make("clicToEnter", 0, 0, 0, bar.transform);
		interaction.hide = Make("hide", 0, 0, 0, bar.transform);
		interaction.open = Make("open", 0, 0, 0, bar.transform);
		interaction.take = Make("take", 0, 0, 0, bar.transform);
		interaction.talk = Make("talk", 0, 0, 0, bar.transform);
		interaction.layerMask = 1 << PlayerLayer;
		interaction.Texts = Blank();
		// The bar itself carries the blink animation, so BlinkGO, Blink and, later, EvilBall.Blink
		// all reach this same object.
		fps.BlinkGO = bar;
		fps.Blink = Anim(bar, 1.2f, "clicToEnter", "Blinking", "UnBlink");
		fps.Blinking = fps.Blink["Blinking"].clip;
		fps.UnBlink = fps.Blink["UnBlink"].clip;

		// The text sits 0.3 and the smoke text 0.5 in front of the camera, both as its children.
		text = Make("Texts", 0, 0, 0.3f, camera.transform).AddComponent<TextMesh>();
		textMaterial = Blank();
		smokeText = Make("BlackSmokeText", 0, 0, 0.5f, camera.transform).AddComponent<ParticleEmitter>();
	}

	public static void MainLevel ()
	{
		// This puts the player at (0, 1.1, 8), pitched 30 degrees.
		Rig(0, 8, 30);
		Make("ClickToEnter", 0, 0, 0.4f, camera.transform);
		ParticleEmitter smoke = Make("BlackSmoke", 0, 0, 0.5f, camera.transform).AddComponent<ParticleEmitter>();
		smoke.emit = true;

		// The goatman, at waypoint A, off until the evil ball is gone.
		GameObject goatman = Turned(Make("Goatman", 0, 0, -16, null, 9), 0, 180);
		// This is a 1 × 4 × 1 trigger. Once the player's controller box overlaps it, the engine
		// sends OnTriggerEnter to the scripts on the player's object, and only once until they
		// part.
		Box(goatman, 1, 4, 1).isTrigger = true;
		Animation goatmanAnimation = Anim(goatman, 1, "Walk", "LookAround", "Alert", "SeeYou");
		Sound(goatman, "goatman_steps", 1);
		EvilHang hang = goatman.AddComponent<EvilHang>();
		// While the script is disabled, the engine calls neither its Start nor its Update.
		hang.enabled = false;
		hang.trTarget = Make("GoatmanTarget", 0, 0, -16).transform;
		hang.lookAtTarget = Make("GoatmanLookAt", 0, 0, 0, goatman.transform).transform;
		hang.player = player.transform;
		// Each name must match a public field on EvilHang named waypoint plus that name, since
		// GetField gives null for any other and SetValue then throws. Corridor points A to D lie 8
		// apart on z from -16, side rooms lie 6 out on x, and U and D points lie 3 off on z. So
		// ("BLU", -6, -21) puts WaypointBLU at (-6, 0, -21) into waypointBLU.
		foreach ((string name, float x, float z) in new[] {
			("A", 0f, -16f), ("AL", -6f, -16f), ("ALD", -6f, -19f), ("AR", 6f, -16f), ("ARD", 6f, -19f),
			("B", 0f, -24f), ("BL", -6f, -24f), ("BLU", -6f, -21f), ("BLD", -6f, -27f), ("BR", 6f, -24f), ("BRU", 6f, -21f), ("BRD", 6f, -27f),
			("C", 0f, -32f), ("CL", -6f, -32f), ("CLU", -6f, -29f), ("CLD", -6f, -35f), ("CR", 6f, -32f), ("CRU", 6f, -29f), ("CRD", 6f, -35f),
			("D", 0f, -40f), ("DL", -6f, -40f), ("DLU", -6f, -37f), ("DR", 6f, -40f), ("DRU", 6f, -37f) })
			typeof(EvilHang).GetField("waypoint" + name).SetValue(hang, Make("Waypoint" + name, x, 0, z).transform);
		// Doors into the side rooms stand in the corridor's walls; doors between rooms across them.
		foreach ((string name, float x, float z) in new[] {
			("AL", -3f, -16f), ("AR", 3f, -16f), ("BL", -3f, -24f), ("BR", 3f, -24f), ("CL", -3f, -32f), ("CR", 3f, -32f), ("DL", -3f, -40f), ("DR", 3f, -40f),
			("ABL", -6f, -20f), ("ABR", 6f, -20f), ("BCL", -6f, -28f), ("BCR", 6f, -28f), ("CDL", -6f, -36f), ("CDR", 6f, -36f) })
		{
			GameObject d = Make("Door" + name, x, 1, z, null, 8);
			// A three-letter name is a door between two rooms on one side, placed halfway between
			// them: ABL stands at z -20, between AL at -16 and BL at -24, as a box 1.2 wide in x
			// and 0.2 in z. A two-letter door stands in a corridor wall at x ±3 with the box
			// turned the other way.
			bool across = name.Length == 3;
			Box(d, across ? 1.2f : 0.2f, 2.2f, across ? 0.2f : 1.2f);
			Door door = d.AddComponent<Door>();
			door.open = new AudioClip("door_open", 1);
			door.close = new AudioClip("door_close", 1);
			Anim(d, 1, "Door_Open", "Door_Shut");
			Sound(d, "door_open", 1);
			// As with the waypoints, EvilHang needs a field named door plus the name.
			typeof(EvilHang).GetField("door" + name).SetValue(hang, d);
		}
		// The cone sits 1.6 up on the goatman, and the eyes sit 0.1 to each side of it and 0.1
		// ahead.
		GameObject cone = Make("VisionCone", 0, 1.6f, 0, goatman.transform);
		VisionCone vision = cone.AddComponent<VisionCone>();
		vision.Player = player;
		vision.alertState = hang;
		vision.leftEye = Eye("LeftEye", -0.1f, cone);
		vision.rightEye = Eye("RightEye", 0.1f, cone);

		// The hall: the first door at its north end, the smoke wall at its south end.
		GameObject firstDoor = Make("FirstDoor", 0, 1, 15);
		firstDoor.AddComponent<FirstDoor>();
		Collider firstDoorCollider = Box(firstDoor, 2, 2.5f, 0.2f, false);
		Animation firstDoorAnimation = Anim(firstDoor, 2, "Door_Open", "Door_Slam");
		Sound(firstDoor, "first_door_open", 2);
		GameObject hangedEnd = Make("HangedEnd", 0, 4.4f, 17.8f);
		// This wall starts disabled just in front of the first door, at z 14.7 against the door's
		// 15. CutScenes gets it as firstWall.
		Collider firstWall = Box(Make("FirstWall", 0, 1.5f, 14.7f), 6, 3, 0.2f, false);

		GameObject ball = Make("EvilBall", 0, 1.6f, 19.23519f);
		Sound(ball, "ball_roll", 1);
		EvilBall evilBall = ball.AddComponent<EvilBall>();
		evilBall.poofSmoke = Make("PoofSmoke", 0, 1, -12.5f).AddComponent<ParticleSystem>();
		evilBall.smokeTrail = Make("SmokeTrail", 0, 1.6f, 19.23519f);
		evilBall.smokeTrail.AddComponent<EvilBallSmoke>().evilBall = ball.transform;
		// This disabled wall is 12 wide at z -13, between the hall and waypoint A at z -16. The
		// poof smoke sits half a metre north of it.
		evilBall.invisibleWall = Box(Make("InvisibleWall", 0, 1.5f, -13), 12, 3, 0.2f, false);
		evilBall.Blink = bar;
		// The ball gets the camera's Animation, not the player's object.
		evilBall.player = cameraAnimation;
		evilBall.FirstDoor = firstDoorCollider;
		evilBall.alphas = Blank();
		evilBall.EvilHangScript = hang;
		evilBall.visionConeScript = vision;

		GameObject manager = Make("CutSceneManager", 0, 0, 0);
		Sound(manager, "click", 0.2f);
		CutScenes cutScenes = manager.AddComponent<CutScenes>();
		cutScenes.playerControl = fps;
		cutScenes.camscript = camScript;
		cutScenes.camBobScript = camBob;
		cutScenes.interactionBar = bar;
		cutScenes.blackSmoke = smoke;
		cutScenes.blackSmokeText = smokeText;
		cutScenes.HangedEnd = hangedEnd.transform;
		cutScenes.evilBallScript = evilBall;
		cutScenes.firstDoor = firstDoorAnimation;
		cutScenes.close = new AudioClip("first_door_slam", 1);
		cutScenes.EvilHang = goatmanAnimation;
		cutScenes.playerGO = player.transform;
		// GoatView stands one metre south of the goat, at (-3, 1.1, 5) against the goat's (-3, 1,
		// 6).
		cutScenes.firstView = Make("FirstView", 0, 1.1f, 11).transform;
		cutScenes.GoatView = Make("GoatView", -3, 1.1f, 5).transform;
		cutScenes.firstWall = firstWall;
		cutScenes.Texts = text;
		cutScenes.TextsShader = textMaterial;
		// The bar was made in Rig before CutScenes existed, so its link back can be set only now.
		bar.GetComponent<InteractionBar>().cutSceneScript = cutScenes;

		GameObject goat = Make("Goat", -3, 1, 6, null, 10);
		Box(goat, 1, 2, 1);
		GoatManScript goatScript = goat.AddComponent<GoatManScript>();
		goatScript.lookAtPlayer = Make("GoatLookAt", 0, 0, 0, goat.transform).transform;
		goatScript.playerObject = player.transform;

		// Memories along the east wall, 1 to 10 from north to south, with the heads of their scares.
		ParticleEmitter memorySmoke = Make("MemorySmoke", 5, 1, 12).AddComponent<ParticleEmitter>();
		GameObject monsterHead = Make("MonsterHead", 6, 1.1f, 12, null, 14);
		Animation monsterAnimation = Anim(monsterHead, 1, "MonsterHead", "MonsterHeadLoop");
		// AudioSource.Play returns without a sound while this source stays disabled.
		Sound(monsterHead, "monster_scream", 2).enabled = false;
		Collider monsterCollider = Box(monsterHead, 1, 1.6f, 1, false);
		// The scream head stands at x 8.5 on the same z, 10, as memory 2.
		GameObject screamHead = Turned(Make("ScreamHead", 8.5f, 0, 10, null, 14), -90, 270);
		Box(screamHead, 1, 1.6f, 1);
		ScreamHead scream = screamHead.AddComponent<ScreamHead>();
		scream.lookAt = Make("ScreamHeadLookAt", 0, 0, 0, screamHead.transform).transform;
		scream.blackSmoke = Make("ScreamSmoke", 8.5f, 0, 10).AddComponent<ParticleEmitter>();
		scream.camShake = cameraAnimation;
		// The object is deactivated only after its components are added. Load wakes only
		// components of active objects, so its Awake does not run when the level loads.
		screamHead.SetActive(false);
		GameObject dropHead = Make("DropHead", 6, 4, -2, null, 14);
		Box(dropHead, 1, 1.6f, 1);
		for (int id = 1; id <= 10; id++)
		{
			// Here z = 14 - 2 × id, so memory 1 lies at z 12, memory 2 at 10 and memory 10 at -6.
			GameObject memory = Make("Memory" + id, 5, 1, 14 - 2 * id, null, 15);
			Box(memory, 0.4f, 0.4f, 0.4f);
			Treasures treasure = memory.AddComponent<Treasures>();
			treasure.ID = id;
			treasure.cutSceneScript = cutScenes;
			// Only memory 2 gets the scream head; every other memory shares the drop head.
			treasure.screamHead = id == 2 ? screamHead : dropHead;
			treasure.MonsterHead = monsterAnimation;
			treasure.monsterCollider = monsterCollider;
			treasure.blackSmoke = memorySmoke;
		}

		// Drawers along the west wall, facing the hall: IDs 1 to 10 from north to south, then one with ID 0.
		for (int i = 0; i <= 10; i++)
		{
			// Chest i stands at z 3 - i, from 3 down to -7, turned 90 in yaw, and its drawer sits
			// on the chest's origin.
			GameObject drawer = Make("Drawer" + i, 0, 0, 0, Turned(Make("Chest" + i, -5, 1, 3 - i), 0, 90).transform, 13);
			Box(drawer, 0.6f, 0.3f, 0.6f);
			// (i + 1) % 11 gives 1 to 10 for i from 0 to 9, and 0 for i = 10, the southmost drawer
			// at z -7.
			drawer.AddComponent<Drawer>().ID = (i + 1) % 11;
		}

		GameObject closet = Turned(Make("Closet", 5, 0, -9, null, 11), 0, 270);
		Box(closet, 1, 4, 1.2f);
		Anim(closet, 1, "OpenCloset", "CloseCloset");
		// closetEnter is local to the turned closet, so its 0.7 offset turns with the closet.
		closet.AddComponent<Closet>().closetEnter = Make("closetEnter", 0, 1.1f, 0.7f, closet.transform).transform;

		GameObject bed = Make("Bed", -5, 0.3f, -10, null, 12);
		Box(bed, 2, 1.8f, 1.2f);
		Bed bedScript = bed.AddComponent<Bed>();
		// L and R are world positions 1.2 to each side of the bed on z, just beyond its box, which
		// reaches 0.6 each way.
		bedScript.L = Make("BedL", -5, 1.1f, -11.2f).transform;
		bedScript.R = Make("BedR", -5, 1.1f, -8.8f).transform;

		Box(Make("SafeDoor", -5, 1, 10, null, 16), 0.2f, 2, 1.2f);
		GameObject hangedMan = Make("HangedMan", 4, 1.6f, -13.5f, null, 14);
		Box(hangedMan, 0.6f, 1.8f, 0.6f);
		hangedMan.AddComponent<HangedHang>().player = player.transform;
	}

	static LookAtPlayer Eye (string name, float x, GameObject cone)
	{
		// The eye needs player, so it can be made only after Rig. Each eye gets its own look
		// target as a child and starts disabled.
		GameObject eye = Make(name, x, 0, 0.1f, cone.transform);
		LookAtPlayer look = eye.AddComponent<LookAtPlayer>();
		look.playerObject = player.transform;
		look.lookAt = Make(name + "LookAt", 0, 0, 0, eye.transform).transform;
		look.enabled = false;
		return look;
	}

	public static void Credits ()
	{
		// Load destroys the previous level's objects before building, so this level holds only the
		// rig and the credits object.
		Rig(0, 0, 0);
		CreditsScript credits = Make("Credits", 0, 0, 0).AddComponent<CreditsScript>();
		credits.camscript = camScript;
		credits.blackSmokeText = smokeText;
		credits.Texts = text;
		credits.TextsShader = textMaterial;
	}

	// The door within a metre in front of the camera.
	public static void GameOver ()
	{
		Rig(0, 0, 0);
		GameObject door = Make("Door", 0, 1, 0.8f, null, 8);
		Box(door, 1.2f, 2.2f, 0.2f);
		Anim(door, 1, "Door_Open");
		GameOver gameOver = door.AddComponent<GameOver>();
		gameOver.camscript = camScript;
		gameOver.blackSmokeText = smokeText;
		gameOver.Texts = text;
		gameOver.TextsShader = textMaterial;
	}
}
