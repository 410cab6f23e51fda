/*
 * Runs an end-of-game sequence of captions on a text mesh. It shows a first message chosen from
 * the sanity score, then a fixed chain of lines, each faded out and back in by changing the alpha
 * of the text material. Update works as a small state machine. step picks the phase, dialogStep
 * picks the next line, and alphaOnOff says whether the text is holding (0), fading in (1) or
 * fading out (2). After the last line step becomes 3, and a left click opens a web page.
 */
using UnityEngine;
public class CreditsScript : MonoBehaviour {
	public CameraScript camscript ;	
	public ParticleEmitter blackSmokeText  ;
	public TextMesh Texts ;
	public Material TextsShader ;
	public int step = 0;
	private int dialogStep = 0;
	/// <summary>
	/// Current text alpha, shared by both fades; it moves about one unit per second, so each fade
	/// takes roughly a second.
	/// </summary>
	private float a =0.0f ;
	/// <summary>
	/// Time.time at which the next fade-out begins.
	/// </summary>
	private float waitASec  = 0.0f ;
	public int alphaOnOff  = 0;
	
	/// <summary>
	/// Sets the shared game flags for this scene: blinking off, WASD and player control on.
	/// </summary>
	void Start () {
		GlobalVariables.canBlink = false ;
		GlobalVariables.WASDControl = true ;	
		GlobalVariables.playerControl = true ;
	}
	
	void Update () {
	
		// Any key press locks the cursor again.
		if (Input.anyKeyDown) {
			Screen.lockCursor = true ;		
		}
		if (step == 0) {
			a = 0.0f ;
			GlobalVariables.playerControl = true ;
			alphaOnOff = 1;
			TextsShader.color = new Color(0.6f,0.0f,0.0f);
		
			// Lower sanity gets the better message: 0 is the top case, 1 to 29 the next, above 60
			// a hint, and 30 to 60 the rest.
			if (GlobalVariables.sanity == 0) {
				Texts.text = "Congratulations!\nYou scored max\nSanity points!";
			}else if (GlobalVariables.sanity <30){
				Texts.text = "Nice work! You scored\na lot of\nSanity points!";
			}else if (GlobalVariables.sanity >60){
				Texts.text = "Did you know drawers\nmessages changes endings?";	
			}else {
				Texts.text = "Not bad! You scored\nsome sanity points!";
			}
			waitASec = Time.time +6.0f ;
			step = 2;
		}else if (step == 2) {
			// Each time the six-second wait ends, a fade-out starts and the timer restarts; the
			// first time it also moves dialogStep from 0 to -1, the first line of the chain.
			if (Time.time>waitASec) {
				if (dialogStep == 0) {
					dialogStep = -1;
				}
				waitASec = Time.time +6.0f ;
				alphaOnOff = 2 ;
			}
		}else if (step == 3) {
			if (Input.GetMouseButtonDown(0)) {
				Application.OpenURL("http://studio.example/");
			}
		}
		if (alphaOnOff == 2) {
			// Alpha can end slightly below zero on the last frame, and that value becomes the
			// start of the fade-in.
			if (a >0.0f){
				a -= Time.deltaTime ;
				TextsShader.color = new Color(TextsShader.color.r, TextsShader.color.g, TextsShader.color.b, a);
			}else {
				if (dialogStep == -1) {
					Texts.text = "Game made in two weeks\nfor the 7DFPS.";
					dialogStep = 1;
					alphaOnOff = 1;
				}else if (dialogStep == 1) {
					Texts.text = "Add 2 days for bug fixes\nand music/sounds.";
					dialogStep = 2;
					alphaOnOff = 1;
				}else if (dialogStep == 2) {
					Texts.text = "I'M FREAKIN EXHAUSTED!";
					dialogStep = 3;
					alphaOnOff = 1;
				}else if (dialogStep == 3) {
					Texts.text = "But that was an awesome\nexperience.";
					dialogStep = -3;
					alphaOnOff = 1;
				}else if (dialogStep == -3) {
					Texts.text = "I hope you enjoyed\nthis little game!";
					dialogStep = 4;
					alphaOnOff = 1;
				}else if (dialogStep == 4) {
					Texts.text = "Oh yeah credits, right?";
					dialogStep = 5;
					alphaOnOff = 1;
				}else if (dialogStep == 5) {
					Texts.text = "Game made by Sam Rivers. (sam)";
					dialogStep = -5;
					alphaOnOff = 1;
				}else if (dialogStep == -5) {
					Texts.text = "3D art, Game Design,\nPrograming, Animations...";
					dialogStep = 6;
					alphaOnOff = 1;
				}else if (dialogStep == 6) {
					Texts.text = "...this ending and the\ngame over musics are mine.";
					dialogStep = 7;
					alphaOnOff = 1;
				}else if (dialogStep == 7) {
					Texts.text = "The music while playing\nis Bent and Broken\nfrom Kevin MacLeod";
					dialogStep = 8;
					alphaOnOff = 1;
				}else if (dialogStep == 8) {
					Texts.text = "Voila!";
					dialogStep = 9;
					alphaOnOff = 1;
				}else if (dialogStep == 9) {
					Texts.text = "What else?";
					dialogStep = 10;
					alphaOnOff = 1;	
				}else if (dialogStep == 10) {
					Texts.text = "Did you try Sela the Space\nPirate on smartphone?";
					dialogStep = 11;
					alphaOnOff = 1;	
				}else if (dialogStep == 11) {
					Texts.text = "...";
					dialogStep = 12;
					alphaOnOff = 1;	
				}else if (dialogStep == 12) {
					Texts.text = "I'm leaving you with\nBada, he's sweet!";
					dialogStep = 13;
					alphaOnOff = 1;	
				}else if (dialogStep == 13) {
					Texts.text = "Don't worry, he\ndoesn't bite!";
					dialogStep = 14;
					alphaOnOff = 1;	
				}else if (dialogStep == 14) {
					Texts.text = "Because he has no teeth.";
					dialogStep = 15;
					alphaOnOff = 1;	
				}else if (dialogStep == 15) {
					Texts.text = "Am preparing a big\nindie action game!";
					dialogStep = 16;
					alphaOnOff = 1;	
				}else if (dialogStep == 16) {
					Texts.text = "Be sure to check my website!";
					dialogStep = 17;
					alphaOnOff = 1;	
				}else if (dialogStep == 17) {
					Texts.text = "Thank you for playing!\n\n(Click to visit my website!)";
					// 99 ends the chain, and step 3 stops new fade-outs, so this text stays shown.
					dialogStep = 99;
					step = 3;
					alphaOnOff = 1;	
				}else {
					alphaOnOff = 0 ;
				}

			}
		}else if (alphaOnOff  == 1) {
			// As in the fade-out, alpha can overshoot 1 before the hold begins.
			if (a <1.0f) {
				a += Time.deltaTime ;	
				TextsShader.color = new Color(TextsShader.color.r, TextsShader.color.g, TextsShader.color.b, a);				
			}else {
				alphaOnOff = 0 ;
			}
		}
		
	}
	
}
