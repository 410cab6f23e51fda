/*
 * Runs a staged hide-in-closet sequence driven by hideInside, like the bed, using closetEnter as a
 * single waypoint that moves between stages. Stage 2 brings the player to the waypoint's scene
 * position, and the waypoint then shifts to a spot inside. On arrival there, CloseCloset plays and
 * the waypoint is set to the exit spot, which stage 5 uses after a right click. Later entries
 * start from that exit spot.
 */
using UnityEngine;

public class Closet : MonoBehaviour {
	public int hideInside; 
	public Transform closetEnter;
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
			hideInside=2;

		}else if(hideInside==2){
			moveSpeed= moveSpeed +0.001f;
			playerTr.position=Vector3.Lerp(playerTr.position,closetEnter.position,moveSpeed);
			if(playerTr.position==closetEnter.position){
				moveSpeed=0.001f;
				closetEnter.localPosition=new Vector3(0.4f,1.1f,0);
				hideInside=3;
			}
		}else if(hideInside==3){
			moveSpeed= moveSpeed +0.001f;
			playerTr.position=Vector3.Lerp(playerTr.position,closetEnter.position,moveSpeed);
			if(playerTr.position==closetEnter.position){
				animation.Play("CloseCloset");
				moveSpeed=0.001f;
				closetEnter.localPosition=new Vector3(-0.132704f,1.1f,1.504164f);
				hideInside=4;
			}
		}else if(hideInside==4){
			if(Input.GetMouseButtonDown(1)){
				animation.Play();
				hideInside=5;
			}
		}else if(hideInside==5){
			moveSpeed= moveSpeed +0.001f;
			playerTr.position=Vector3.Lerp(playerTr.position,closetEnter.position,moveSpeed);
			if(playerTr.position==closetEnter.position){
				moveSpeed=0.001f;
				animation.Play("CloseCloset");
				GlobalVariables.WASDControl=true;
				collider.enabled=true;
				playerTr.tag="Player";
				hideInside=0;
			}		
		}
	}
}
