/*
 * Moves a head that rises while the camera shakes until it reaches height 1.6, then switches for
 * good to haunting, where it bobs and turns toward the player.
 */
using UnityEngine;

public class ScreamHead : MonoBehaviour {
	
	public Transform lookAt;
	public ParticleEmitter blackSmoke;
	public Animation camShake;
	public bool isFriendly;
	
	
	private Transform player;
	private Transform tr;
	private bool haunting;
	
	void Awake (){
		tr = transform;
		player = GameObject.Find("Player").transform;
	}
	
	void Start () {
		blackSmoke.emit = true;
	}
	
	void Update () {
		lookAt.LookAt(player.position);
		if(haunting){
			// Beyond 2 units it advances 1 unit per second and turns up to 1.5 degrees per frame;
			// closer in, it only bobs and turns slower.
			if(Vector3.Distance(tr.position,player.position) > 2){
				tr.rotation = Quaternion.RotateTowards(tr.rotation,lookAt.rotation,1.5f);
				// Vertical bob is sin(3t) × 0.2 per second, so it swings between +0.2 and −0.2
				// units per second.
				tr.Translate(0,Time.deltaTime * Mathf.Sin(3 * Time.time) * 0.2f, Time.deltaTime);
			}else{
				tr.Translate(0,Time.deltaTime * Mathf.Sin(3 * Time.time) * 0.2f, 0);
				tr.rotation = Quaternion.RotateTowards(tr.rotation,lookAt.rotation,0.7f);
			}
		}else{
			if(tr.position.y < 1.6f){
				camShake.Play();
				tr.Translate(0, 0, 0.7f * Time.deltaTime);				
			}else{
				camShake.Play("PlayerCamShake");
				haunting = true;
				// Reaching 1.6 sets panic to 2 unless the head is friendly.
				if(!isFriendly){
					GlobalVariables.panic = 2;
				}				
				blackSmoke.emit = false;
			}
		}		
	}
}
