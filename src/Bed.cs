/*
 * Runs a staged hide-under-the-bed sequence driven by hideInside. Setting it to 1 locks movement,
 * disables this collider, untags the player and picks whichever of L or R is nearer. Stages 2 and
 * 3 glide the player to that side point and then to the bed's own position. Stage 4 waits for the
 * right mouse button, and stage 5 glides back out to the same side point and restores movement,
 * collider and tag.
 */
using UnityEngine;

public class Bed : MonoBehaviour {
	public int hideInside; 
	public Transform R;
	public Transform L;
	private bool left =false ;
	public Transform playerTr;
	private float moveSpeed = 0.001f;
	void Awake(){
		playerTr=GameObject.Find("Player").transform;
	}
	void Update(){
		if(hideInside==1){
			GlobalVariables.WASDControl=false;
			collider.enabled=false;
			playerTr.tag="Untagged";
			left=false;
			if(Vector3.Distance(playerTr.position,L.position)<Vector3.Distance(playerTr.position,R.position)){
				left=true;
			}
			hideInside=2;
		}else if(hideInside==2){
			// The lerp fraction grows by 0.001 each frame, so the glide speeds up and is sure to
			// land exactly once the fraction reaches 1, within about 1000 frames.
			moveSpeed= moveSpeed +0.001f;
			if(left){
				playerTr.position=Vector3.Lerp(playerTr.position,L.position,moveSpeed);
			}else{
				playerTr.position=Vector3.Lerp(playerTr.position,R.position,moveSpeed);
			}
			if(playerTr.position==L.position || playerTr.position==R.position){
				moveSpeed=0.001f;
				hideInside=3;
			}
		}else if(hideInside==3){
			moveSpeed= moveSpeed +0.001f;
			playerTr.position=Vector3.Lerp(playerTr.position,transform.position,moveSpeed);
			if(playerTr.position==transform.position){
				moveSpeed=0.001f;
				hideInside=4;
			}
		}else if(hideInside==4){
			if(Input.GetMouseButtonDown(1)){
				hideInside=5;
			}
		}else if(hideInside==5){
			moveSpeed= moveSpeed +0.001f;
			if(left){
				playerTr.position=Vector3.Lerp(playerTr.position,L.position,moveSpeed);
			}else{
				playerTr.position=Vector3.Lerp(playerTr.position,R.position,moveSpeed);
			}
			if(playerTr.position==L.position || playerTr.position==R.position){
				moveSpeed=0.001f;
				GlobalVariables.WASDControl=true;
				collider.enabled=true;
				playerTr.tag="Player";
				hideInside=0;
			}		
		}
	}
}
