/*
 * Shows context prompts for whatever the player is facing, and acts on it when the right mouse
 * button is pressed. Each frame a shared text material fades in or out, driven by a small state
 * field. A 1-unit forward ray picks the target by its layer, pushes the matching prompt object
 * forward and, on click, triggers that object's component or a cutscene step. A timer then blocks
 * further interaction for a while. When shootTest is set, the frame instead runs a 5-unit shot
 * check and then clears the flag.
 */
using UnityEngine;

public class InteractionBar : MonoBehaviour {
	
	public GameObject clicToEnter;
	public GameObject hide;
	public GameObject open;
	public GameObject take;
	public GameObject talk;
	public LayerMask layerMask;
	public bool shootTest;
	public CutScenes cutSceneScript;
	public Material Texts;
	
	/// <summary>
	/// Fade state: 1 raises alpha until it reaches 1, 2 lowers it and then resets every prompt, 0
	/// leaves the material alone; the interaction branches below set it.
	/// </summary>
	private int alphaOnOff;
	/// <summary>
	/// Alpha written into the material while fading; it is not clamped, so it may end a little
	/// above 1 or below 0 when the fade stops.
	/// </summary>
	private float a;
	/// <summary>
	/// Time.time before which hits are ignored; a click pushes it 0.5 to 3 seconds ahead depending
	/// on the target.
	/// </summary>
	private float timer;
	private RaycastHit hit;
	
	void Start () {
		//----set alpha to full
		Texts.color = new Color(Texts.color.r, Texts.color.g, Texts.color.b, 1);
		// Inverting the inspector mask makes both raycasts hit every layer except the ones
		// selected there.
		layerMask =~layerMask;
	}
	
	void Update () {
				
		//----affichage des textes-------
		if(alphaOnOff == 1){
			if(a < 1){
				// Fade-in runs at 2 per second, so 0 to 1 takes about half a second; fade-out
				// below runs at 3 per second, about a third.
				a+=2 * Time.deltaTime;
				Texts.color = new Color(Texts.color.r, Texts.color.g, Texts.color.b, a);
			}else{
				alphaOnOff = 0;
			}
		}else if(alphaOnOff == 2){
			if(a > 0){
				a-=3 * Time.deltaTime;
				Texts.color = new Color(Texts.color.r, Texts.color.g, Texts.color.b, a);
			}else{
				// Once fully faded, all four prompts go back to local origin, undoing the 0.3
				// forward offset that marked the one being shown.
				hide.transform.localPosition = new Vector3(0, 0, 0);
				open.transform.localPosition = new Vector3(0, 0, 0);
				take.transform.localPosition = new Vector3(0, 0, 0);
				talk.transform.localPosition = new Vector3(0, 0, 0);
				alphaOnOff = 0;
			}	
		}
		//----fin affichage textes-------
		
		
		//--------recherche des objets interactifs----------
		if(!shootTest){
			// Only hits within 1 unit count; facing nothing within reach starts a fade-out unless
			// one is already running.
			if(Physics.Raycast(transform.position, transform.forward, out hit, 1, layerMask)){
				// During the cooldown, hits change neither the prompts nor the fade state.
				if(Time.time > timer){
					//door interactive----------------
					if(hit.transform.gameObject.layer == 8){
						// Skips re-arming while a fade-in is running; after it finishes the state
						// drops to 0, this re-arms, and the fade ends again at once because alpha
						// is already at 1.
						if(alphaOnOff != 1){
							open.transform.localPosition = new Vector3(0, 0, 0.3f);
							alphaOnOff = 1;
						}
												
						if(Input.GetMouseButtonDown(1)){
							alphaOnOff = 2;									
							// Scene index 0 toggles the door through its Door component; any other
							// scene plays the default clip and sets the GameOver step to 3.
							if(Application.loadedLevel == 0){
								if(!hit.transform.GetComponent<Door>().opened){
									hit.transform.animation.Play();
									hit.transform.GetComponent<Door>().activable = true;
								}else{
									hit.transform.animation.Play("Door_Shut");
									hit.transform.GetComponent<Door>().activable = true;
								}
							}else{
									hit.transform.animation.Play();
									hit.transform.GetComponent<GameOver>().step = 3;
							}
							timer = Time.time + 2;
						}
					//----------------------------------------
						
					//closet interactive----------------	
					}else if(hit.transform.gameObject.layer == 11){
						if(alphaOnOff != 1){
							hide.transform.localPosition = new Vector3(0, 0, 0.3f);
							alphaOnOff = 1;
						}
												
						if(Input.GetMouseButtonDown(1)){
							alphaOnOff = 2;
							// hideInside 0 means the player is not yet hidden; the closet animates
							// and sets it to 1 only then, and the bed below sets the flag without
							// an animation.
							if(hit.transform.GetComponent<Closet>().hideInside == 0){
								hit.transform.animation.Play();
								hit.transform.GetComponent<Closet>().hideInside = 1;
							}
							timer = Time.time + 2;
						}
					//----------------------------------------
						
					//bed interactive----------------	
					}else if(hit.transform.gameObject.layer == 12){
						if(alphaOnOff != 1){
							hide.transform.localPosition = new Vector3(0, 0, 0.3f);
							alphaOnOff = 1;
						}
												
						if(Input.GetMouseButtonDown(1)){
							alphaOnOff = 2;
							if(hit.transform.GetComponent<Bed>().hideInside == 0){
								hit.transform.GetComponent<Bed>().hideInside = 1;
							}
							timer = Time.time + 2;
						}
					//----------------------------------------
						
					//drawer interactive----------------	
					}else if(hit.transform.gameObject.layer == 13){
						if(alphaOnOff != 1){
							open.transform.localPosition = new Vector3(0, 0, 0.3f);
							alphaOnOff = 1;
						}
						
						if(Input.GetMouseButtonDown(1)){
							alphaOnOff = 2;
							hit.transform.GetComponent<Drawer>().activable = true;
							// The drawer uses a shorter cooldown than the other targets, 0.5
							// seconds.
							timer = Time.time + 0.5f;
						}
					//----------------------------------------
						
					//NPC interactive----------------	
					}else if(hit.transform.gameObject.layer == 10){
						if(alphaOnOff != 1){
							talk.transform.localPosition = new Vector3(0, 0, 0.3f);
							alphaOnOff = 1;
						}
						
						if(Input.GetMouseButtonDown(1)){
							alphaOnOff = 2;
							
							
							// A cutscene step of 99 moves to 8; otherwise the step depends on
							// whether any treasure is left: 50 if none, 30 if some.
							if(cutSceneScript.step == 99){
								cutSceneScript.step = 8;
							}else if(GlobalVariables.treasureLeft == 0){
								cutSceneScript.step = 50;
							}else{
								cutSceneScript.step = 30;
							}
							timer = Time.time + 3;
						}
					//----------------------------------------
						
					//treasure interactive----------------	
					}else if(hit.transform.gameObject.layer == 15){
						if(alphaOnOff != 1){
							take.transform.localPosition = new Vector3(0, 0, 0.3f);
							alphaOnOff = 1;
						}
						
						// Each pickup decrements the shared counter that the NPC and safe-door
						// branches test against 0.
						if(Input.GetMouseButtonDown(1)){
							alphaOnOff = 2;
							hit.transform.GetComponent<Treasures>().activate = true;
							GlobalVariables.treasureLeft --;
						}
					//----------------------------------------
						
					//Safe door interactive----------------	
					}else if(hit.transform.gameObject.layer == 16){
						// The safe door shows its prompt and reacts only once the treasure counter
						// has reached 0.
						if(GlobalVariables.treasureLeft == 0){
							if(alphaOnOff != 1){
								open.transform.localPosition = new Vector3(0, 0, 0.3f);
								alphaOnOff = 1;
							}
							
							if(Input.GetMouseButtonDown(1)){
								alphaOnOff = 2;
								cutSceneScript.step = 55;
								timer = Time.time + 3;
							}
						}
					//----------------------------------------
					}else if(hit.transform.gameObject.layer < 8){
						alphaOnOff = 2;
					}
				}
			}else if(alphaOnOff != 2){
				alphaOnOff = 2;
			}
			
		}else{
			// A shot is checked only while panic is 9; a layer-14 hit is destroyed and panic set
			// to 1, and any other hit is only logged.
			if(GlobalVariables.panic == 9){
				if(Physics.Raycast(transform.position, transform.forward, out hit, 5, layerMask)){
					if(hit.transform.gameObject.layer == 14){
						print("touche!");
						Destroy(hit.transform.gameObject);
						GlobalVariables.panic = 1;
					}else{
						print("missed!" + hit.transform.gameObject.name);
					}
				}
			}									
			// Cleared on every pass through this branch, so a shot request is checked in a single
			// frame.
			shootTest = false;
		}
	}
}
