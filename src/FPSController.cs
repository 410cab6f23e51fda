/*
 * First-person player controller: smoothed mouse yaw, WASD movement with sprint and a crouch
 * toggle, a timed blink action, and a game-over sequence on touching layer 9 triggers. All of
 * Update is gated by GlobalVariables.playerControl, which GameOver clears.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(CharacterController))]
public class FPSController : MonoBehaviour
{
	public GameObject BlinkGO;
	public Animation Blink;
	public AnimationClip Blinking;
	public AnimationClip UnBlink;
	
	/// <summary>
	/// Holds the last MouseQueueLength mouse X deltas, oldest first; their average is the smoothed
	/// turn.
	/// </summary>
	private List<float> mouseDeltaXQueue;
	private Transform tr;
	private float XRot;
	private bool shoot;
	private float shotT;
	private float blinkT;
	private bool crouching;
	
	private CharacterController controller;
	private float moveSpeed = 1.0f;
	private Vector3 moveDirection = Vector3.zero;
	
	private void Awake ()
	{
		tr = transform;
		controller = GetComponent<CharacterController> ();
		mouseDeltaXQueue = new List<float>(GlobalVariables.MouseQueueLength);
		for (int i = 0; i < GlobalVariables.MouseQueueLength; i++)
		{    
			mouseDeltaXQueue.Add(0f);
		}
	}
	
	private void Update ()
	{
		if (GlobalVariables.playerControl)
		{	
			float MouseDeltaX = GlobalVariables.mouseSensivity * Input.GetAxis ("Mouse X");
			
			// Rebuilt if MouseQueueLength changed while running, so RemoveAt and the averaging
			// loop stay within bounds.
			if (mouseDeltaXQueue.Count != GlobalVariables.MouseQueueLength)
			{   
				mouseDeltaXQueue = new List<float>(GlobalVariables.MouseQueueLength);
				for (int i = 0; i < GlobalVariables.MouseQueueLength; i++)
				{      
					mouseDeltaXQueue.Add(0f);
				}
			}
			
			if (GlobalVariables.MouseSmoothing)
			{   
				mouseDeltaXQueue.RemoveAt(0);
				mouseDeltaXQueue.Add(MouseDeltaX);
				
				// Moving average: with length 4 and deltas 0, 0, 0, 8 the turn is 2.
				MouseDeltaX = 0;
				for (int i = 0; i < GlobalVariables.MouseQueueLength; i++)
				{      
					MouseDeltaX += mouseDeltaXQueue[i];
				}
				MouseDeltaX /= GlobalVariables.MouseQueueLength;
			}
			
			// Only yaw is driven here; the current euler X is kept and Z is reset to 0.
			XRot += MouseDeltaX * 2;
			
			tr.eulerAngles = new Vector3 (tr.eulerAngles.x, XRot, 0);
			if (Input.anyKeyDown && Screen.lockCursor == false)
			{
				Screen.lockCursor = true;
			}
			
			if (GlobalVariables.WASDControl)
			{
				moveDirection = new Vector3 (Input.GetAxis ("Horizontal"), 0, Input.GetAxis ("Vertical"));
				//XZ camera-relative movement conversion
				moveDirection = tr.TransformDirection (moveDirection);
				moveDirection *= moveSpeed;
				moveDirection.y = 0;
				controller.Move (moveDirection * Time.deltaTime);

				if (crouching)
				{
					// Crouching lowers the body to 0.4 and standing raises it back to 1.1, both at
					// 3 units per second.
					if (tr.position.y > 0.4f)
					{
						tr.Translate(0,-3*Time.deltaTime,0);
					}

				}
				else
				{
					if (tr.position.y < 1.1f)
					{
						tr.Translate(0,3*Time.deltaTime,0);

						}
						else if (GlobalVariables.canBlink && Time.time > blinkT && Input.GetMouseButtonDown (0) && shoot == false)
						{
							// A blink can start only while standing at full height; blinkT keeps
							// 1.5 s between starts and shoot blocks a new one until the UnBlink
							// 1.2 s later.
							Blink.clip = Blinking;
							Blink.Play ();
							shotT = Time.time + 1.2f;
							blinkT = Time.time + 1.5f;
							shoot = true;
						}
					}

			}
			
			if(Input.GetKey(KeyCode.LeftShift) && !crouching)
			{
				// Shift adds 0.03 per frame until past 3, so from 1 it takes about 67 frames.
				if(moveSpeed < 3)
				{
					moveSpeed += 0.03f;
				}
			}
			else if (Input.GetKeyUp(KeyCode.LeftShift) && !crouching)
			{
				moveSpeed = 1;
			}
			
			if (Input.GetKeyDown (KeyCode.LeftControl))
			{
				if (crouching)
				{
					moveSpeed = 1;
					crouching = false;
				}
				else
				{
					moveSpeed = 0.3f;
					crouching = true;
				}
			}
			
			// Ends the blink once shotT passes, telling InteractionBar a blink was completed; a
			// panic value of 9 is left unchanged.
			if (GlobalVariables.canBlink && shoot && shotT < Time.time)
			{
				Blink.clip = UnBlink;
				Blink.Play ();
				Blink.transform.GetComponent<InteractionBar>().shootTest = true;
				if (GlobalVariables.panic != 9)
				{
					GlobalVariables.panic = 1; //panic sets clips
				}
				shoot = false;
			}
		}
	}
	
	private void OnTriggerEnter (Collider other)
	{
		if (other.isTrigger && other.gameObject.layer == 9)
		{
			StartCoroutine (GameOver());
		}
	}
	
	//------ Coroutines
	
	IEnumerator GameOver ()
	{
		// Moves the player far below the level and stops all input, then loads scene index 2 after
		// 3 seconds.
		tr.position = new Vector3 (0, -500, 0);
		tr.eulerAngles = new Vector3 (0, 0, 0);
		GlobalVariables.playerControl = false;
		yield return new WaitForSeconds (3);
		Application.LoadLevel(2);
	}
}
