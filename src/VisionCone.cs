/*
 * Each frame checks whether a watcher sees the player, unless panic is 50. A close check alerts
 * when the first collider on the ray to the player is the player within 2.5 units, while
 * playerControl is on. A cone check, within 50 degrees of forward and 7 units, enables both eye
 * trackers on a player hit and alerts if playerControl is on. When a ray in the cone hits
 * something else, the eyes are disabled and reset to zero rotation.
 */
using UnityEngine;

public class VisionCone : MonoBehaviour {	
	public GameObject Player;
	public LookAtPlayer leftEye;
	public LookAtPlayer rightEye;
	public EvilHang alertState;
	
	private float fieldOfViewRange = 50;
	private float minPlayerDetectDistance = 2.5f;
	
	private float rayRange = 7;
	private Vector3 rayDirection = new Vector3(0,0,0);
    private RaycastHit hit;

	void Update(){
		rayDirection = Player.transform.position - transform.position;
		float playerDist = Vector3.Distance(transform.position, Player.transform.position);
		
		if(GlobalVariables.panic != 50){
			//si le joueur détecté dans un rayon proche
			if(GlobalVariables.playerControl){
				// This ray has no length limit, but the first collider hit must be tagged Player,
				// so an obstacle blocks detection even within 2.5 units.
				if(Physics.Raycast(transform.position, rayDirection, out hit)){
					if(hit.transform.tag == "Player" && playerDist <= minPlayerDetectDistance){
						leftEye.enabled = true;
						rightEye.enabled = true;
						alertState.alert = true;
						GlobalVariables.WASDControl = false;		
					}
				}
			}
			
			
			
			//si le joueur est détecté par le cone de vision
			if(Vector3.Angle(rayDirection, transform.forward) < fieldOfViewRange){
				if(Physics.Raycast(transform.position, rayDirection, out hit, rayRange)){
					// Debug line, visible only in the Scene view, drawn green for 2 seconds.
					Debug.DrawLine(transform.position, hit.point, Color.green, 2, false);
					
					
					if(hit.transform.tag == "Player"){
						leftEye.enabled = true;
						rightEye.enabled = true;
						if(GlobalVariables.playerControl){
							alertState.alert = true;
							GlobalVariables.WASDControl = false;
						}
					}else{
						// Eyes are reset only when the ray in the cone hits something other than
						// the player; a miss inside 7 units leaves their state as it was.
						leftEye.enabled = false;
						rightEye.enabled = false;
						leftEye.transform.localEulerAngles = new Vector3(0,0,0);
						rightEye.transform.localEulerAngles = new Vector3(0,0,0);
					}
				}
					
			}
		}
	}
}
