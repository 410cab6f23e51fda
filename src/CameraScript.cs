/*
 * Applies vertical mouse look and plays out panic reactions. Mouse Y is scaled by sensitivity,
 * optionally averaged over recent deltas and turned into a clamped pitch. A panic value of 1, 2 or
 * 3 is consumed once and mapped to a local stage. Stage 1 briefly posterizes the image. Stages 2
 * and 3 start a heartbeat, a looping panic sound and growing motion blur that end by loading scene
 * 2. With no stage active, a running sound plays while Shift and forward or back input are held.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraScript : MonoBehaviour
		
{	
	public CC_Posterize posterize;
	public CC_RadialBlur radialBlur;
	public MotionBlur motionBlur;


	public AudioClip run;
	public AudioClip die;
	public AudioClip Mpanic;
	int panicStage=99;
	private float timer=0;
	float YRot=0;
	Transform tr;
	List<float> mouseDeltaYQueue;
	void Awake(){
		tr = transform;
		// Filled with zeros so averaging starts from rest. Update rebuilds the list whenever
		// MouseQueueLength changes, which the panic stages do.
		mouseDeltaYQueue = new List<float>(GlobalVariables.MouseQueueLength);
		for(int i=0;i<GlobalVariables.MouseQueueLength;i++)
			mouseDeltaYQueue.Add(0);
	}

	void Update () 
	{
		if (GlobalVariables.playerControl == true) {
			float currYMouseDelta = GlobalVariables.mouseSensivity*Input.GetAxis ("Mouse Y");
			if(mouseDeltaYQueue.Count!=GlobalVariables.MouseQueueLength){
				mouseDeltaYQueue = new List<float>(GlobalVariables.MouseQueueLength);
				for(int i=0;i<GlobalVariables.MouseQueueLength;i++)
					mouseDeltaYQueue.Add(0);
			}
			if(GlobalVariables.MouseSmoothing==true){
				mouseDeltaYQueue.RemoveAt(0);
				mouseDeltaYQueue.Add(currYMouseDelta);
				currYMouseDelta=0;
				for(int i=0;i<GlobalVariables.MouseQueueLength;i++){
					currYMouseDelta+=mouseDeltaYQueue[i];
				}
				currYMouseDelta= currYMouseDelta/GlobalVariables.MouseQueueLength;
			}
			YRot -= currYMouseDelta*2;
			// Pitch in degrees, limited to 85 up and 70 down.
			YRot = Mathf.Clamp (YRot, -85, 70);
			tr.eulerAngles = new Vector3(YRot, tr.eulerAngles.y, 0);	

			// Any value below 5 is handled once: effects reset, values 1 to 3 pick a stage, and
			// panic becomes 9 so it is not read again.
			if(GlobalVariables.panic<5){
				animation.Rewind();
				animation.Stop();
				radialBlur.amount=0f;
				posterize.levels=255;
				GlobalVariables.MouseQueueLength=4; 
				motionBlur.blurAmount=0.8f;
				motionBlur.enabled=false;
				if(GlobalVariables.panic==1){
					panicStage=100;
				}else if(GlobalVariables.panic==2){
					panicStage=200;
				}else if(GlobalVariables.panic==3){
					panicStage=300;
				}
				GlobalVariables.panic=9;
			}
			if(panicStage==100){
				timer=Time.time+0.5f;
				GlobalVariables.MouseQueueLength=8;
				posterize.levels=15;
				panicStage=101;
			}else if(panicStage==101){
				
				// After a 0.5 s pause, levels climb from 15 to 70 one step per 0.05 s, about 2.75
				// s, then the sequence ends.
				if(Time.time>timer){
					if( posterize.levels<70){
						timer=Time.time+0.05f;
						posterize.levels++;
					}else{
						posterize.levels=255;
						GlobalVariables.panic=99;
						panicStage=0;
					}
				}
			}else if(panicStage==200){
				timer=Time.time+0.5f;
				GlobalVariables.MouseQueueLength=15;
				audio.clip = Mpanic;
				audio.volume=0.4f;
				audio.Play ();
				motionBlur.enabled=true;
				animation.Play("CamHeartBeat");
				panicStage=201;
			}else if(panicStage==201){
				if(!audio.isPlaying){
					audio.clip = Mpanic;
					audio.volume=0.4f;
					audio.Play ();
				}
				if(Time.time>timer){
					// Blur rises 0.001 every 0.1 s from 0.8 to 0.92, about 12 s, before scene 2
					// loads; stage 300 adds 0.003 and takes about 4 s.
					if( motionBlur.blurAmount<0.92f){
						timer=Time.time+0.1f;

						motionBlur.blurAmount+=0.001f;
					}else{
						Application.LoadLevel(2);
						
					}
				}
			}else if(panicStage==300){
				timer=Time.time+0.5f;
				GlobalVariables.MouseQueueLength=15;
				motionBlur.enabled=true;
				animation.Play("CamHeartBeat");
				audio.clip = Mpanic;
				audio.volume=0.4f;
				audio.Play ();
				panicStage=301;
			}else if(panicStage==301){
				if(!audio.isPlaying){
					audio.clip = Mpanic;
					audio.volume=0.4f;
					audio.Play ();
				}
				if(Time.time>timer){
					if( motionBlur.blurAmount<0.92f){
						timer=Time.time+0.1f;
						motionBlur.blurAmount+=0.003f;

					}else{
						panicStage=302;
					}
				}
			}else if(panicStage==302){
				if(!audio.isPlaying){
					Application.LoadLevel(2);
				}
			}else if(Input.GetKey(KeyCode.LeftShift) && Input.GetAxis ("Vertical")!=0){
				if(!audio.isPlaying){
					audio.clip = run;
					audio.volume=0.4f;
					audio.Play ();
				}
			}else{
				audio.volume=audio.volume-Time.deltaTime;
			}
		}   
	}
}
