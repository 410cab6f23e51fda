/*
 * Runs the game's scripted scenes as a frame-by-frame state machine keyed on step. Each Update
 * runs the one branch that matches step. A branch may move the player transform toward a target
 * view, show a line on the Texts mesh, or wait for a click or for the waitASec deadline before it
 * advances. A block at the end of Update fades the text material's alpha in or out according to
 * alphaOnOff. When a fade-out finishes, that block uses dialogStep to pick the next line of a
 * multi-line speech, and sometimes the next step. Other scripts change step from outside to play
 * single messages, as Drawer does, and the Checkpoint player preference lets Start resume after
 * the opening sequence.
 */
using UnityEngine;
using System.Collections;

public class CutScenes : MonoBehaviour {
	
	public FPSController playerControl;
	
	public CameraScript camscript;
	public CamBobbing camBobScript;
	
	public GameObject interactionBar;
	
	public ParticleEmitter blackSmoke;
	public ParticleEmitter blackSmokeText;
	
	public Transform HangedEnd;
	public EvilBall evilBallScript;
	public Animation firstDoor;
	public AudioClip close;
	public Animation EvilHang;
	public Transform playerGO;
	public Transform firstView;
	public Transform GoatView;
	
	public Collider firstWall;
	
	public TextMesh Texts;
	public Material TextsShader;
	
	/// <summary>
	/// Current state of the sequence; it is public so other scripts can jump to a state. Update has
	/// no branch for 95, 98 or 99, so the sequence idles at those values until step is assigned
	/// again.
	/// </summary>
	public int step;
	/// <summary>
	/// Index into the multi-line speeches run by the fade-out block. Values 0 and 99 match no
	/// speech, so a fade-out at those values simply ends.
	/// </summary>
	int dialogStep;
	/// <summary>
	/// Current text alpha. The fade block moves it between 0 and about 1 and writes it into
	/// TextsShader's color on each frame a fade runs.
	/// </summary>
	float a;
	/// <summary>
	/// Time.time deadline, checked by steps 5, 7 and 97.
	/// </summary>
	float waitASec;
	/// <summary>
	/// Fade mode: 1 raises alpha, 2 lowers it and then advances the dialogue, and 0 leaves the text
	/// as it is.
	/// </summary>
	public int alphaOnOff;

	/// <summary>
	/// Interpolation factor for the camera moves. It grows by 0.001 each frame of a move and is
	/// reset to 0.001 when the move ends.
	/// </summary>
	float moveSpeed = 0.001f;
	
	void Start () {
		// A saved Checkpoint of 1 skips the opening. It places the player at GoatView and sets
		// player control, blinking and the ball's rollin value to what step 12 sets, then enters
		// idle step 95.
		if(PlayerPrefs.GetInt("Checkpoint") == 1){
			GlobalVariables.playerControl = true;
			GlobalVariables.mouseSensivity = 1.0f;
			GlobalVariables.MouseSmoothing = true;
			GlobalVariables.MouseQueueLength = 4;
			GlobalVariables.WASDControl = true;
			GlobalVariables.canBlink = true;
			GlobalVariables.panic = 0;
			GlobalVariables.treasureLeft = 10;
			GlobalVariables.sanity = 92;
			
			playerGO.rotation = GoatView.rotation;
			playerGO.position = GoatView.position;
			blackSmoke.emit = false;
			GameObject.Find("ClickToEnter").transform.localPosition = new Vector3(0, 1.14f, 0);
			Texts.characterSize = 0.0025f;
			camBobScript.enabled = true;
			
			evilBallScript.rollin = 4;
			
			// Clears axis input so a key or mouse motion from before does not carry into the first
			// frames of control.
			Input.ResetInputAxes();
			step = 95;
		}else{
			// Fresh start: player control stays off until step 6 hands it over, and blinking stays
			// off until step 12.
			GlobalVariables.playerControl = false;
			GlobalVariables.mouseSensivity = 1.0f;
			GlobalVariables.MouseSmoothing = true;
			GlobalVariables.MouseQueueLength = 4;
			GlobalVariables.WASDControl = true;
			GlobalVariables.canBlink = false;
			GlobalVariables.panic = 0;
			GlobalVariables.treasureLeft = 10;
			GlobalVariables.sanity = 92;
		}
	}
	
	void Update () {
		// Waits for the first left click. It then hides the smoke and plays the interaction bar
		// animation, and it resets Checkpoint to 0 so that a restart replays the opening.
		if(step == 0){
			if (Input.GetMouseButtonDown (0)) {
				Screen.lockCursor = true;
				blackSmoke.emit = false;
				interactionBar.animation.Play("clicToEnter");
				PlayerPrefs.SetInt ("Checkpoint", 0);
				audio.Play();
				step = 1;
			}
		}else if(step == 1){
			// Lasts exactly one frame: it starts the door animation and its sound.
			firstDoor.Play();
			firstDoor.transform.GetComponent<AudioSource>().Play();
			step = 2;
		} else if (step == 2) {
			// The move begins only after the door animation ends. Lerp with a factor that rises by
			// 0.001 per frame reaches t = 1 after 1000 frames and then lands exactly on the
			// target. The rotation turns 10 degrees per second, and only the rotation check ends
			// this step.
			if(!firstDoor.isPlaying){
				moveSpeed += 0.001f;
				playerGO.position = Vector3.Lerp(playerGO.position, firstView.position, moveSpeed);
				playerGO.rotation = Quaternion.RotateTowards(playerGO.rotation, firstView.rotation, 10 * Time.deltaTime);
				if(playerGO.rotation == firstView.rotation){
					moveSpeed = 0.001f;
					// Zeroing a makes the first line fade in from transparent.
					a = 0;
					blackSmokeText.emit = true;
					alphaOnOff = 1;
					TextsShader.color = new Color(0.6f, 0, 0);
					Texts.text = "They earned it.";
					waitASec = Time.time + 2.5f;
					step = 3;
				}
			}
		}else if(step == 3){
			// Each click starts a fade-out, after which the fade block shows the next line while
			// dialogStep runs from 1 to 3, and at 3 it moves to step 4. The first click only sets
			// dialogStep to 1, because the opening line is already on screen.
			if (Input.GetMouseButtonDown (0)) {
			if(dialogStep == 0){
				dialogStep = 1;
			}else if(dialogStep == 1){
				waitASec = Time.time + 3.5f;
			}else if(dialogStep == 2){
				waitASec = Time.time + 4;
			}else if(dialogStep == 3){
				waitASec = Time.time + 3.5f;
			}
			audio.Play();
			alphaOnOff = 2;
			}
		}else if(step == 4){
			if (Input.GetMouseButtonDown (0)) {
				audio.Play();
				interactionBar.SetActive(false);
				// Hides the bar, starts the SeeYou animation and retargets firstView for the move
				// in step 5.
				EvilHang.CrossFade("SeeYou");
				blackSmokeText.emit = false;
				firstView.position = new Vector3(0,1.1f,14.10922f);
				firstView.eulerAngles = new Vector3(0,0,0);
				waitASec = Time.time + 2;
				alphaOnOff = 2;
				step = 5;
			}
		}else if(step == 5){
			// After a two-second wait, moves the player toward the new firstView, turning 4 *
			// moveSpeed degrees per frame. The emit check turns the smoke on only once.
			if(Time.time > waitASec && playerGO.position != firstView.position){
				if(blackSmoke.emit == false){
					blackSmoke.emit = true;
				}
				moveSpeed += 0.001f;
				playerGO.position = Vector3.Lerp(playerGO.position, firstView.position, moveSpeed);
				playerGO.rotation = Quaternion.RotateTowards(playerGO.rotation, firstView.rotation, 4 * moveSpeed);
			}else if(playerGO.position == firstView.position){
				Texts.transform.localPosition = new Vector3(0, 0, 0);
				TextsShader.color = new Color(0.6f, 0.6f, 0.6f);
				Texts.text = "Press Shift to run.\nWASD to move.\nRight Click to talk.\nNow,\nyou should run away\nfrom the door.";
				alphaOnOff = 1;
				moveSpeed = 0.001f;
				firstDoor.Play("Door_Slam");
				firstDoor.transform.GetComponent<AudioSource>().clip = close;
				firstDoor.transform.GetComponent<AudioSource>().Play();
				step = 6;
			}
		}else if(step == 6){
			if(Input.GetMouseButtonDown(0)){
				audio.Play();
				// Yaw 180 becomes the rotation target that step -11 later turns the player toward.
				firstView.eulerAngles = new Vector3 (0, 180, 0);
				alphaOnOff = 2;
				blackSmoke.emit = false;
				camBobScript.enabled = true;
				// Hands movement to the player and gives the ball script a rollin of 1.
				GlobalVariables.playerControl = true;
				GlobalVariables.WASDControl = true;
				evilBallScript.rollin = 1;
				waitASec = Time.time + 3;
				step = 7;
			}
		}else if(step == 7){
			// Three seconds after control is given, enables firstWall, shrinks the text and parks
			// at step 99.
			if(Time.time > waitASec){
				firstWall.enabled = true;
				Texts.characterSize = 0.0025f;
				step = 99;
			}
		}else if(step == 8){
			// Nothing in this class sets step to 8. When it is assigned from outside, this branch
			// freezes the player and sets dialogStep to 4 for the speech that step 10's clicks
			// advance.
			blackSmokeText.emit = true;
			camBobScript.enabled = false;
			GlobalVariables.playerControl = false;
			dialogStep = 4;
			step = 9;
		}else if(step == 9){
			// The same accelerating move as step 2, but toward GoatView, and it ends only when
			// both position and rotation match.
			moveSpeed += 0.001f;
			playerGO.position = Vector3.Lerp(playerGO.position, GoatView.position, moveSpeed);
			playerGO.rotation = Quaternion.RotateTowards(playerGO.rotation, GoatView.rotation, 10 * Time.deltaTime);
			if(playerGO.rotation == GoatView.rotation && playerGO.position == GoatView.position){
				moveSpeed = 0.001f;
				a = 0;
				blackSmokeText.emit = true;
				alphaOnOff = 1;
				Texts.transform.localPosition = new Vector3(0, 0.08f, 0);
				TextsShader.color = new Color(0.6f, 0, 0);
				Texts.text = "Don't let him see you.";
				waitASec = Time.time + 2.5f;
				step = 10;
			}
		}else if(step == 10){
			// Clicks fade the current line out. dialogStep 4 through 8 then supply the next lines,
			// and dialogStep 8 switches to step 11.
			if (Input.GetMouseButtonDown (0)) {
				audio.Play();
				waitASec = Time.time + 3.5f;
				alphaOnOff = 2;
			}
		}else if(step == 11){
			if (Input.GetMouseButtonDown (0)) {
				audio.Play();
				blackSmoke.emit = true;
				blackSmokeText.emit = false;
				alphaOnOff = 2;
				// -11 is its own state, which turns the player back toward firstView.
				step = -11;
			}
		}else if(step == -11){
			moveSpeed += 0.001f;
			// The rotation step is moveSpeed degrees per frame, so the turn speeds up: frame n
			// uses 0.001 + 0.001n degrees, which is 0.101 degrees on frame 100.
			playerGO.rotation = Quaternion.RotateTowards(playerGO.rotation, firstView.rotation, moveSpeed);
			if(playerGO.rotation == firstView.rotation){
				Texts.transform.localPosition = new Vector3(0, 0, 0);
				TextsShader.color = new Color(0.6f, 0.6f, 0.6f);
				Texts.text = "Left click to blink\nthe hallucinations away.\n\nCtrl to Crouch,\nRight click to hide,\nopen or take.";
				// Saves the checkpoint here, so a reload runs Start's checkpoint branch and skips
				// everything up to this point.
				PlayerPrefs.SetInt ("Checkpoint", 1);
				alphaOnOff = 1;
				moveSpeed = 0.001f;
				step = 12;
			}
		}else if(step == 12){
			// Gives control back with blinking on and moves to idle step 95, the same state that
			// Start's checkpoint branch produces.
			if(Input.GetMouseButtonDown(0)){
				audio.Play();
				alphaOnOff = 2;
				Texts.characterSize = 0.0025f;
				blackSmoke.emit = false;
				camBobScript.enabled = true;
				GlobalVariables.playerControl = true;
				evilBallScript.rollin = 4;
				GlobalVariables.canBlink = true;
				waitASec = Time.time + 3;
				Input.ResetInputAxes();
				step = 95;
			}
		}else if(step == 13){
			// Steps 13 to 22, 30 and 701 to 710 each show one line and go to step 97, which hides
			// it 2.5 seconds later. They differ only in text and colour: red for 13 to 22 and 30,
			// grey for 701 to 710.
			blackSmokeText.emit = true;
			alphaOnOff = 1;
			Texts.transform.localPosition = new Vector3(0, 0.08f, 0);
			TextsShader.color = new Color(0.6f, 0, 0);
			Texts.text = "I used to play\nfootball with my dad.";
			waitASec = Time.time + 2.5f;
			step = 97;
		}else if(step == 14){
			blackSmokeText.emit = true;
			alphaOnOff = 1;
			Texts.transform.localPosition = new Vector3(0, 0.08f, 0);
			TextsShader.color = new Color(0.6f, 0, 0);
			Texts.text = "We used this bone for studies...";
			waitASec = Time.time + 2.5f;
			step = 97;
		}else if(step == 15){
			blackSmokeText.emit = true;
			alphaOnOff = 1;
			Texts.transform.localPosition = new Vector3(0, 0.08f, 0);
			TextsShader.color = new Color(0.6f, 0, 0);
			Texts.text = "The doll I've had since my birth...";
			waitASec = Time.time + 2.5f;
			step = 97;
		}else if(step == 16){
			blackSmokeText.emit = true;
			alphaOnOff = 1;
			Texts.transform.localPosition = new Vector3(0, 0.08f, 0);
			TextsShader.color = new Color(0.6f, 0, 0);
			Texts.text = "A picture of my last year's\nnewborn little brother...";
			waitASec = Time.time + 2.5f;
			step = 97;
		}else if(step == 17){
			blackSmokeText.emit = true;
			alphaOnOff = 1;
			Texts.transform.localPosition = new Vector3(0, 0.08f, 0);
			TextsShader.color = new Color(0.6f, 0, 0);
			Texts.text = "I drew my dreamt future house...";
			waitASec = Time.time + 2.5f;
			step = 97;
		}else if(step == 18){
			blackSmokeText.emit = true;
			alphaOnOff = 1;
			Texts.transform.localPosition = new Vector3(0, 0.08f, 0);
			TextsShader.color = new Color(0.6f, 0, 0);
			Texts.text = "A picture of relatives...";
			waitASec = Time.time + 2.5f;
			step = 97;
		}else if(step == 19){
			blackSmokeText.emit = true;
			alphaOnOff = 1;
			Texts.transform.localPosition = new Vector3(0, 0.08f, 0);
			TextsShader.color = new Color(0.6f, 0, 0);
			Texts.text = "A picture of my grand father...";
			waitASec = Time.time + 2.5f;
			step = 97;
		}else if(step == 20){
			blackSmokeText.emit = true;
			alphaOnOff = 1;
			Texts.transform.localPosition = new Vector3(0, 0.08f, 0);
			TextsShader.color = new Color(0.6f, 0, 0);
			Texts.text = "A picture of a journey long ago...";
			waitASec = Time.time + 2.5f;
			step = 97;
		}else if(step == 21){
			blackSmokeText.emit = true;
			alphaOnOff = 1;
			Texts.transform.localPosition = new Vector3(0, 0.08f, 0);
			TextsShader.color = new Color(0.6f, 0, 0);
			Texts.text = "I wanted to go to Art School...";
			waitASec = Time.time + 2.5f;
			step = 97;
		}else if(step == 22){
			blackSmokeText.emit = true;
			alphaOnOff = 1;
			Texts.transform.localPosition = new Vector3(0, 0.08f, 0);
			TextsShader.color = new Color(0.6f, 0, 0);
			Texts.text = "The flyer of my favorite video game!";
			waitASec = Time.time + 2.5f;
			step = 97;
		}else if(step == 701){
			blackSmokeText.emit = true;
			alphaOnOff = 1;
			Texts.transform.localPosition = new Vector3(0, 0.08f, 0);
			TextsShader.color = new Color(0.6f, 0.6f, 0.6f);
			Texts.text = "Who are you?";
			waitASec = Time.time + 2.5f;
			step = 97;
		}else if(step == 702){
			blackSmokeText.emit = true;
			alphaOnOff = 1;
			Texts.transform.localPosition = new Vector3(0, 0.08f, 0);
			TextsShader.color = new Color(0.6f, 0.6f, 0.6f);
			Texts.text = "The messages helps.";
			waitASec = Time.time + 2.5f;
			step = 97;
		}else if(step == 703){
			blackSmokeText.emit = true;
			alphaOnOff = 1;
			Texts.transform.localPosition = new Vector3(0, 0.08f, 0);
			TextsShader.color = new Color(0.6f, 0.6f, 0.6f);
			Texts.text = "Wake up!";
			waitASec = Time.time + 2.5f;
			step = 97;
		}else if(step == 704){
			blackSmokeText.emit = true;
			alphaOnOff = 1;
			Texts.transform.localPosition = new Vector3(0, 0.08f, 0);
			TextsShader.color = new Color(0.6f, 0.6f, 0.6f);
			Texts.text = "The Goat lies.";
			waitASec = Time.time + 2.5f;
			step = 97;
		}else if(step == 705){
			blackSmokeText.emit = true;
			alphaOnOff = 1;
			Texts.transform.localPosition = new Vector3(0, 0.08f, 0);
			TextsShader.color = new Color(0.6f, 0.6f, 0.6f);
			Texts.text = "Rotten.";
			waitASec = Time.time + 2.5f;
			step = 97;
		}else if(step == 706){
			blackSmokeText.emit = true;
			alphaOnOff = 1;
			Texts.transform.localPosition = new Vector3(0, 0.08f, 0);
			TextsShader.color = new Color(0.6f, 0.6f, 0.6f);
			Texts.text = "Can you hear me?!";
			waitASec = Time.time + 2.5f;
			step = 97;
		}else if(step == 707){
			blackSmokeText.emit = true;
			alphaOnOff = 1;
			Texts.transform.localPosition = new Vector3(0, 0.08f, 0);
			TextsShader.color = new Color(0.6f, 0.6f, 0.6f);
			Texts.text = "What are you searching for?";
			waitASec = Time.time + 2.5f;
			step = 97;
		}else if(step == 708){
			blackSmokeText.emit = true;
			alphaOnOff = 1;
			Texts.transform.localPosition = new Vector3(0, 0.08f, 0);
			TextsShader.color = new Color(0.6f, 0.6f, 0.6f);
			Texts.text = "hahahahaha";
			waitASec = Time.time + 2.5f;
			step = 97;
		}else if(step == 709){
			blackSmokeText.emit = true;
			alphaOnOff = 1;
			Texts.transform.localPosition = new Vector3(0, 0.08f, 0);
			TextsShader.color = new Color(0.6f, 0.6f, 0.6f);
			Texts.text = "keep searching";
			waitASec = Time.time + 2.5f;
			step = 97;
		}else if(step == 709){
			blackSmokeText.emit = true;
			alphaOnOff = 1;
			Texts.transform.localPosition = new Vector3(0, 0.08f, 0);
			TextsShader.color = new Color(0.6f, 0.6f, 0.6f);
			Texts.text = "Stop it now.";
			waitASec = Time.time + 2.5f;
			step = 97;
		}else if(step == 710){
			blackSmokeText.emit = true;
			alphaOnOff = 1;
			Texts.transform.localPosition = new Vector3(0, 0.08f, 0);
			TextsShader.color = new Color(0.6f, 0.6f, 0.6f);
			Texts.text = "Are you crazy?";
			waitASec = Time.time + 2.5f;
			step = 97;
		
		}else if(step == 30){
			blackSmokeText.emit = true;
			// Also raises panic to 50 and shows the current treasureLeft count.
			GlobalVariables.panic = 50;
			alphaOnOff = 1;
			Texts.transform.localPosition = new Vector3(0, 0.08f, 0);
			TextsShader.color = new Color(0.6f, 0, 0);
			Texts.text = "Bring me " + GlobalVariables.treasureLeft +" more memories.";
			waitASec = Time.time + 2.5f;
			step = 97;
		}else if(step == 50){
			// Steps 50 to 54 form one ending: freeze the player, move to GoatView, play a speech
			// that depends on sanity, then start Credits on a final click.
			blackSmokeText.emit = true;
			camBobScript.enabled = false;
			GlobalVariables.playerControl = false;
			step = 51;
		}else if(step == 51){
			moveSpeed += 0.001f;
			playerGO.position = Vector3.Lerp(playerGO.position, GoatView.position, moveSpeed);
			playerGO.rotation = Quaternion.RotateTowards(playerGO.rotation, GoatView.rotation, 10 * Time.deltaTime);
			if(playerGO.rotation == GoatView.rotation && playerGO.position == GoatView.position){
				moveSpeed = 0.001f;
				a = 0;
				blackSmokeText.emit = true;
				alphaOnOff = 1;
				Texts.transform.localPosition = new Vector3(0, 0.08f, 0);
				TextsShader.color = new Color(0.6f, 0, 0);
				Texts.text = "I am pleased by your obedience.";
				waitASec = Time.time + 2.5f;
				// dialogStep 50 makes the following fade-outs run the speech chain 50 to 54.
				dialogStep = 50;
				step = 52;
			}
		}else if(step == 52){
			if (Input.GetMouseButtonDown (0)) {
				waitASec = Time.time + 3.5f;
				audio.Play();
				alphaOnOff = 2;
			}
		}else if(step == 53){
			// Keeps mouse look on but turns off walking and blinking before the last click.
			GlobalVariables.canBlink = false;
			GlobalVariables.WASDControl = false;
			GlobalVariables.playerControl = true;
			step = 54;
		}else if(step == 54){
			if(Input.GetMouseButtonDown(0)){
				StartCoroutine(Credits());
			}
		}else if(step == 55){
			// Steps 55 to 59 form the other ending. HangedEnd moves down 3 units, the door plays
			// again, and the player is moved to a new firstView.
			HangedEnd.Translate(0,-3,0);
			firstDoor.Play();
			firstDoor.transform.GetComponent<AudioSource>().Play();
			camBobScript.enabled = false;
			GlobalVariables.playerControl = false;
			firstView.position = new Vector3(0,1.1f,15.76902f);
			firstView.eulerAngles = new Vector3(-9.5f,0,0);
			step = 56;
		}else if(step == 56){
			if(!firstDoor.isPlaying){
				moveSpeed += 0.001f;
				playerGO.position = Vector3.Lerp(playerGO.position, firstView.position, moveSpeed);
				playerGO.rotation = Quaternion.RotateTowards(playerGO.rotation, firstView.rotation, 10 * Time.deltaTime);
			}
			// This arrival check sits outside the door check, so it runs every frame, even while
			// the door is still playing.
			if(playerGO.rotation == firstView.rotation && playerGO.position == firstView.position){
				moveSpeed = 0.001f;
				a = 0;
				blackSmokeText.emit = true;
				alphaOnOff = 1;
				Texts.transform.localPosition = new Vector3(0, 0.08f, 0);
				TextsShader.color = new Color(0.7f, 0.7f, 0.7f);
				Texts.text = "This is crazy!";
				waitASec = Time.time + 2.5f;
				// dialogStep 55 selects the second speech chain that depends on sanity, 55 to 58.
				dialogStep = 55;
				step = 57;
			}
		}else if(step == 57){
			if (Input.GetMouseButtonDown (0)) {
				waitASec = Time.time + 3.5f;
				audio.Play();
				alphaOnOff = 2;
			}
		}else if(step == 58){
			GlobalVariables.canBlink = false;
			GlobalVariables.WASDControl = false;
			GlobalVariables.playerControl = true;
			step = 59;
		}else if(step == 59){
			if(Input.GetMouseButtonDown(0)){
				StartCoroutine(Credits());
			}
		}else if(step == 97){
			// Once 2.5 seconds have passed since the message appeared, fades it out and parks at
			// step 98, which has no branch.
			if(Time.time > waitASec){
				blackSmokeText.emit = false;
				alphaOnOff = 2;
				waitASec = Time.time + 2.5f;
				step = 98;
			}
		}

		// During a fade-out, a drops by deltaTime, so from 1 it reaches 0 in about one second.
		// Only once a is 0 or below does the dialogStep chain swap the text and switch back to
		// fade-in. Each line change therefore takes about one second out and one second in.
		if(alphaOnOff == 2){
			if(a > 0){
				a -= Time.deltaTime;
				TextsShader.color = new Color(TextsShader.color.r, TextsShader.color.g, TextsShader.color.b, a);
			}else if(dialogStep == 1){
				Texts.text = "I told them to stop.";
				dialogStep = 2;
				alphaOnOff = 1;
			}else if(dialogStep == 2){
				Texts.text = "Now it's too late.";
				dialogStep = 3;
				alphaOnOff = 1;
			}else if(dialogStep == 3){
				// The last line of the opening speech also moves the main state to step 4, whose
				// click ends the scene.
				Texts.text = "There is one last person\nI have to kill.";
				dialogStep = 99;
				step = 4;
				alphaOnOff = 1;
			}else if(dialogStep == 4){
				Texts.text = "Hide if you hear him coming.";
				dialogStep = 5;
				alphaOnOff = 1;
			}else if(dialogStep == 5){
				Texts.text = "Blink if you lose sanity.";
				dialogStep = 6;
				alphaOnOff = 1;
			}else if(dialogStep == 6){
				Texts.text = "Collect items with\ncherished memories.";
				dialogStep = 7;
				alphaOnOff = 1;
			}else if(dialogStep == 7){
				Texts.text = "Bring them back to me.";
				dialogStep = 8;
				alphaOnOff = 1;
			}else if(dialogStep == 8){
				Texts.text = "I will kill him for you.";
				dialogStep = 99;
				step = 11;
				alphaOnOff = 1;
			}else if(dialogStep == 50){
				// The line depends on GlobalVariables.sanity, tested in order: exactly 0, below
				// 30, above 60, otherwise. A sanity of 45 falls to the last branch, and the
				// starting value of 92 picks the above-60 text.
				if(GlobalVariables.sanity == 0){
					Texts.text = "And I see you're struggling\nagainst madness.";
				}else if(GlobalVariables.sanity < 30){
					Texts.text = "But you're sanity is unclear.";
				}else if(GlobalVariables.sanity > 60){
					Texts.text = "But I can see you lost\nyour sanity.";
				}else{
					Texts.text = "But your mind is far from sane.";
				}
				dialogStep = 51;
				alphaOnOff = 1;
			}else if(dialogStep == 51){
				if(GlobalVariables.sanity == 0){
					Texts.text = "Nonetheless, you chose\nme to help you.";
				}else if(GlobalVariables.sanity < 30){
					Texts.text = "You decided to agree\non our pact.";
				}else if(GlobalVariables.sanity > 60){
					Texts.text = "You blindly followed\nmy instructions...";
				}else{
					Texts.text = "You offered me your memories...";
				}
				dialogStep = 52;
				alphaOnOff = 1;
			}else if(dialogStep == 52){
				if(GlobalVariables.sanity == 0){
					Texts.text = "Be at ease, my friend.\nThis will end soon.";
				}else if(GlobalVariables.sanity < 30){
					Texts.text = "And I shall grant you your wish.";
				}else if(GlobalVariables.sanity > 60){
					Texts.text = "So I would take care of\neverything for you...";
				}else{
					Texts.text = "To end your sufferings...";
				}
				dialogStep = 53;
				alphaOnOff = 1;
			}else if(dialogStep == 53){
				Texts.text = "Breath. Relax.\nClear your mind.";
				dialogStep = 54;
				alphaOnOff = 1;
			}else if(dialogStep == 54){
				Texts.text = "Now close your eyes.";
				dialogStep = 99;
				// After this final line, step 53 takes over.
				step = 53;
				alphaOnOff = 1;
			}else if(dialogStep == 55){
				if(GlobalVariables.sanity == 0){
					Texts.text = "I am crazy.";
				}else if(GlobalVariables.sanity < 30){
					Texts.text = "I'm struggling against\nmy own nightmares.";
				}else if(GlobalVariables.sanity > 60){
					Texts.text = "The monsters, the goat\nwith his guts out...";
				}else{
					Texts.text = "Something's wrong with\nthis place!";
				}
				dialogStep = 56;
				alphaOnOff = 1;
			}else if(dialogStep == 56){
				if(GlobalVariables.sanity == 0){
					Texts.text = "But while searching I\nheard familiar whispers.";
				}else if(GlobalVariables.sanity < 30){
					Texts.text = "How am I supposed\nto wake up?!";
				}else if(GlobalVariables.sanity > 60){
					Texts.text = "That crazy killer\nlooking for me!";
				}else{
					Texts.text = "All those things\ncan't be real!";
				}
				dialogStep = 57;
				alphaOnOff = 1;
			}else if(dialogStep == 57){
				if(GlobalVariables.sanity == 0){
					Texts.text = "I'll eat your medicine,\ndoc... Please help me.";
				}else if(GlobalVariables.sanity < 30){
					Texts.text = "And I shall grant you your wish.";
				}else if(GlobalVariables.sanity > 60){
					Texts.text = "There's no escape...";
				}else{
					Texts.text = "Only one way\nto find out...";
				}
				dialogStep = 58;
				alphaOnOff = 1;
			}else if(dialogStep == 58){
				Texts.text = "Let's this end now.";
				dialogStep = 99;
				step = 58;
				alphaOnOff = 1;
			}else{
				alphaOnOff = 0;
			}
		}else if(alphaOnOff == 1){
		
			// During a fade-in, a rises by deltaTime until it reaches 1, and then fading stops.
			if(a < 1){
				a += Time.deltaTime;
				TextsShader.color = new Color(TextsShader.color.r, TextsShader.color.g, TextsShader.color.b, a);
			}else{
				alphaOnOff = 0;
			}
		}
	}

	/// <summary>
	/// Tells the main camera to run fadeOut through SendMessage, waits three seconds, then loads
	/// the Credits scene. SendMessage logs an error if nothing on the camera receives fadeOut.
	/// </summary>
	IEnumerator Credits(){
    	Camera.main.SendMessage("fadeOut");
    	yield return new WaitForSeconds(3);
    	Application.LoadLevel("Credits");
    }
}
