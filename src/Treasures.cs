/*
 * Runs a treasure's pickup sequence once activate is set, as a state machine keyed on ID. IDs 3–7,
 * 9 and 10 set a cutscene step and destroy the object at once. IDs 1, 2 and 8 lock movement and
 * blinking, set a step, and move into follow-on states (11–12, 22, 82). In those states the item
 * lerps to the player and shrinks before a scare event. All three then reach state 99, which
 * restores movement 0.5 seconds later, and state 98, which restores blinking 3 seconds after that
 * and destroys the object.
 */
using UnityEngine;

public class Treasures : MonoBehaviour {
	
	public int ID;
	public GameObject screamHead;
	public Animation MonsterHead;
	public Animation camShake;
	public ParticleEmitter blackSmoke;
	public Collider monsterCollider;
	public bool activate;
	public CutScenes cutSceneScript;
	public Transform player;
	
	private float timer;
	
	void Awake (){
		player = GameObject.Find("Player").transform;
		camShake = Camera.main.GetComponent<Animation>();
	}
	
	void Update () {
		if(activate){
			
			if(ID == 1){
				GlobalVariables.WASDControl = false;
				GlobalVariables.canBlink = false;
				cutSceneScript.step = 13;
				monsterCollider.enabled = true;
				timer = Time.time + 0.5f;
				// Reassigning ID makes this setup run for one frame only; the follow-on state
				// waits on the timer.
				ID = 11;
			}else if(ID == 11){
				// A lerp factor of 0.2 covers 20% of the remaining gap each frame, so the speed
				// depends on frame rate; scale drops 0.1 per frame, so scale 1 takes about ten
				// frames to stop shrinking.
				transform.position = Vector3.Lerp(transform.position, player.position, 0.2f);
				if(transform.localScale.x > 0){
					transform.localScale -= new Vector3(0.1f, 0.1f, 0.1f);
				}
				if(Time.time > timer){
					camShake.Play();
					blackSmoke.emit = true;
					MonsterHead.transform.GetComponent<AudioSource>().enabled = true;
					MonsterHead.Play();
					ID = 12;
				}
			}else if(ID == 12){
				// Waits for the monster head's first clip to finish before starting its loop and
				// setting panic.
				if(!MonsterHead.isPlaying){
					GlobalVariables.panic = 2;
					camShake.Play("PlayerCamShake");
					blackSmoke.emit = false;
					MonsterHead.Play("MonsterHeadLoop");
					timer = Time.time + 0.5f;
					ID = 99;
				}
			}
			//Chambre 432---------
			else if(ID == 2){
				GlobalVariables.WASDControl = false;
				GlobalVariables.canBlink = false;
				cutSceneScript.step = 14;
				timer = Time.time + 1.3f;
				ID = 22;
			}else if(ID == 22){
				transform.position = Vector3.Lerp(transform.position, player.position, 0.2f);
				if(transform.localScale.x > 0){
					transform.localScale -= new Vector3(0.1f, 0.1f, 0.1f);
				}
				if(Time.time > timer){
					screamHead.SetActive(true);
					timer = Time.time + 0.5f;
					ID = 99;
				}	
			}else if(ID == 3){
				cutSceneScript.step = 15;
				Destroy(gameObject);
			}else if(ID == 4){
				cutSceneScript.step = 21;
				Destroy(gameObject);
			}else if(ID == 5){
				cutSceneScript.step = 16;
				Destroy(gameObject);
			//-------------------
			
			//Chambre du lit rouge------
			}else if(ID == 6){
				cutSceneScript.step = 17;
				Destroy(gameObject);
			}else if(ID == 7){
				cutSceneScript.step = 18;
				Destroy(gameObject);
			}else if(ID == 8){
				GlobalVariables.WASDControl = false;
				GlobalVariables.canBlink = false;
				cutSceneScript.step = 19;
				timer = Time.time + 1.3f;
				ID = 82;
			}else if(ID == 82){
				transform.position = Vector3.Lerp(transform.position, player.position, 0.2f);
				if(transform.localScale.x > 0){
					transform.localScale -= new Vector3(0.1f, 0.1f, 0.1f);
				}
				if(Time.time > timer){
					GlobalVariables.panic = 2;
					// Instead of activating the scream head, this branch moves it 3 units down.
					screamHead.transform.Translate(0f,-3f,0f);
					timer = Time.time + 0.5f;
					ID = 99;
				}	
			}else if(ID == 9){
				cutSceneScript.step = 20;
				Destroy(gameObject);
			}else if(ID == 10){
				cutSceneScript.step = 22;
				Destroy(gameObject);
			//-----------------------
			}else if(ID == 99){
				// The controls come back in two steps: movement first, and blinking only once the
				// next 3-second wait has passed.
				if(Time.time > timer){
					timer = Time.time + 3;
					GlobalVariables.WASDControl = true;
					ID = 98;
				}
			}else if(ID == 98){
				if(Time.time > timer){
					GlobalVariables.canBlink = true;
					Destroy(gameObject);
				}
			}
			
		}
	}
}
