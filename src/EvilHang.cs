/*
 * Drives a wandering figure through a fixed graph of numbered rooms, each tied to one waypoint
 * Transform. Update walks it to trTarget, waits 5 seconds playing LookAround, then picks a
 * neighbouring room at random, never one equal to lastRoom, and opens any Door on that path.
 * Setting alert while unpaused plays the Alert clip, sets panic to 3 and pauses the walk. From
 * then on it keeps turning toward the player and, once 2 seconds have passed, jumps to 0.7 units
 * from the player whenever the player is more than 2 units away. pause without alert leaves Update
 * doing nothing.
 */
using UnityEngine;

public class EvilHang : MonoBehaviour
{
	public bool pause; //Gets false when Goatman sees light
	public bool alert; //Gets true when Player is near Hang and play Alert animation
	/// <summary>
	/// Shared destination marker: each room choice copies the chosen waypoint's position into it,
	/// and the walk steers toward it.
	/// </summary>
	public Transform trTarget;
	/// <summary>
	/// Helper transform aimed with LookAt each frame; its rotation is the goal that this object
	/// turns toward.
	/// </summary>
	public Transform lookAtTarget;
	public Transform player;
	//Waypoints
	public Transform waypointA;
	public Transform waypointAL;
	public Transform waypointALD;
	public Transform waypointAR;
	public Transform waypointARD;
	//----
	public Transform waypointB;
	public Transform waypointBL;
	public Transform waypointBLU;
	public Transform waypointBLD;
	public Transform waypointBR;
	public Transform waypointBRU;
	public Transform waypointBRD;
	//----
	public Transform waypointC;
	public Transform waypointCL;
	public Transform waypointCLU;
	public Transform waypointCLD;
	public Transform waypointCR;
	public Transform waypointCRU;
	public Transform waypointCRD;
	//----
	public Transform waypointD;
	public Transform waypointDL;
	public Transform waypointDLU;
	public Transform waypointDR;
	public Transform waypointDRU;
	//Doors
	public GameObject doorAL;
	public GameObject doorAR;
	public GameObject doorABL;
	public GameObject doorABR;
	public GameObject doorBL;
	public GameObject doorBR;
	public GameObject doorBCL;
	public GameObject doorBCR;
	public GameObject doorCL;
	public GameObject doorCR;
	public GameObject doorCDL;
	public GameObject doorCDR;
	public GameObject doorDL;
	public GameObject doorDR;
	
	private Transform tr;
	/// <summary>
	/// Drawn from Random.value once per room choice, so it lies between 0 and 1 with both ends
	/// possible.
	/// </summary>
	private float rollDice;
	/// <summary>
	/// Walking speed in units per second, also used as the per-frame arrival tolerance.
	/// </summary>
	private float speed = 0.6f;
	/// <summary>
	/// Time.time before which the walk logic does nothing: set 5 seconds ahead on arrival and 2
	/// seconds ahead on alert.
	/// </summary>
	private float timer;
	/// <summary>
	/// Room being walked to, and the current room once reached: 1 is A, 2 and 3 are AL and AR, 6
	/// and 7 are ALD and ARD, 21 to 27 the B waypoints, 31 to 37 the C waypoints, 41 to 45 the D
	/// waypoints.
	/// </summary>
	private int targetRoom = 1;
	/// <summary>
	/// Room left most recently; every branch below rejects it, so the figure never steps straight
	/// back where it came from.
	/// </summary>
	private int lastRoom = 1;
	/// <summary>
	/// False while walking to trTarget, true while waiting at a waypoint to choose the next room.
	/// </summary>
	private bool getNextWP;
	
	private void Awake ()
	{
		tr = transform;
	}
	
	private void Start ()
	{
		// Starts with targetRoom 1 and getNextWP false, so it first walks to waypointA and only
		// then makes its first choice.
		trTarget.position = waypointA.position;
		animation.Play("Walk");
		audio.Play();
		// LookAround plays at 1.5 times speed during each 5 second wait.
		animation["LookAround"].speed = 1.5f;
	}
	
	private void Update ()
	{	
		if (!pause)
		{
			// alert is tested before the timer, so it takes effect even in the middle of a wait;
			// nothing in this class sets it to true.
			if (!alert)
			{
				if (Time.time > timer)
				{
					if (getNextWP)
					{
						// Each room maps ranges of rollDice to neighbours; a range whose room
						// equals lastRoom falls through to the later else-if tests. At room 1 with
						// lastRoom 2, a roll of 0.2 fails the first test, fails the second, and so
						// goes on to room 21.
						rollDice = Random.value;
						// Kept to tell whether any branch moved the target; if none did, getNextWP
						// stays true and a fresh roll is taken next frame.
						int fromRoom = targetRoom;
						if (targetRoom == 1)
						{
							// Room 1: below one third goes to AL through doorAL, above two thirds
							// to AR through doorAR, anything else on to B.
							if (rollDice < 0.3333333f && lastRoom != 2)
							{
								lastRoom = targetRoom;
								targetRoom = 2;
								// A door on the path is made activable and animated only if it is
								// not already open; the same door is tested on the way into the
								// side room and again on the way back.
								if (!doorAL.GetComponent<Door>().opened)
								{
									doorAL.GetComponent<Door>().activable = true;
									doorAL.animation.Play();
								}
								trTarget.position = waypointAL.position;
							}
							else if (rollDice > 0.6666667f && lastRoom != 3)
							{
								lastRoom = targetRoom;
								targetRoom = 3;
								if (!doorAR.GetComponent<Door>().opened)
								{
									doorAR.GetComponent<Door>().activable = true;
									doorAR.animation.Play();
								}
								trTarget.position = waypointAR.position;
							}
							else if (lastRoom != 21)
							{
								lastRoom = targetRoom;
								targetRoom = 21;
								trTarget.position = waypointB.position;
							}
						}
						else if (targetRoom == 21)
						{
							// Room 21 (B): below 0.25 goes to BL, above 0.75 to BR, from 0.25 up
							// to 0.5 on to C, and everything else back to A. With lastRoom 1 and a
							// roll of 0.6, no branch matches, so the target stays 21 and the roll
							// repeats next frame.
							if (rollDice < 0.25f && lastRoom != 22)
							{
								lastRoom = targetRoom;
								targetRoom = 22;
								if (!doorBL.GetComponent<Door>().opened)
								{
									doorBL.GetComponent<Door>().activable = true;
									doorBL.animation.Play();
								}
								trTarget.position = waypointBL.position;
							}
							else if (rollDice > 0.75f && lastRoom != 23)
							{
								lastRoom = targetRoom;
								targetRoom = 23;
								if (!doorBR.GetComponent<Door>().opened)
								{
									doorBR.GetComponent<Door>().activable = true;
									doorBR.animation.Play();
								}
								trTarget.position = waypointBR.position;
							}
							else if (rollDice >= 0.25f && rollDice < 0.5f && lastRoom != 31)
							{
								lastRoom = targetRoom;
								targetRoom = 31;
								trTarget.position = waypointC.position;
							}
							else if (lastRoom != 1)
							{
								lastRoom = targetRoom;
								targetRoom = 1;
								trTarget.position = waypointA.position;
							}
						}
						else if (targetRoom == 31)
						{
							// Room 31 (C) follows the same ranges as room 21: CL, CR, on to D, or
							// back to B.
							if (rollDice < 0.25f && lastRoom != 32)
							{
								lastRoom = targetRoom;
								targetRoom = 32;
								if (!doorCL.GetComponent<Door>().opened)
								{
									doorCL.GetComponent<Door>().activable = true;
									doorCL.animation.Play();
								}
								trTarget.position = waypointCL.position;
							}
							else if (rollDice > 0.75f && lastRoom != 33)
							{
								lastRoom = targetRoom;
								targetRoom = 33;
								if (!doorCR.GetComponent<Door>().opened)
								{
									doorCR.GetComponent<Door>().activable = true;
									doorCR.animation.Play();
								}
								trTarget.position = waypointCR.position;
							}
							else if (rollDice >= 0.25f && rollDice < 0.5f && lastRoom != 41)
							{
								lastRoom = targetRoom;
								targetRoom = 41;
								trTarget.position = waypointD.position;
							}
							else if (lastRoom != 21)
							{
								lastRoom = targetRoom;
								targetRoom = 21;
								trTarget.position = waypointB.position;
							}
						}
						else if (targetRoom == 41)
						{
							// Room 41 (D) has no room beyond it: thirds choose DL, DR, or the
							// return to C.
							if (rollDice < 0.3333333f && lastRoom != 42) //Attention here the doors are at the End! You have to Align it to the Waypoint or the animation gets desync
							{
								lastRoom = targetRoom;
								targetRoom = 42;
								if (!doorDL.GetComponent<Door>().opened)
								{
									doorDL.GetComponent<Door>().activable = true;
									doorDL.animation.Play();
								}
								trTarget.position = waypointDL.position;
							}
							else if (rollDice > 0.6666667f && lastRoom != 43) //Attention here the doors are at the End! You have to Align it to the Waypoint or the animation gets desync
							{
								lastRoom = targetRoom;
								targetRoom = 43;
								if (!doorDR.GetComponent<Door>().opened)
								{
									doorDR.GetComponent<Door>().activable = true;
									doorDR.animation.Play();
								}
								trTarget.position = waypointDR.position;
							}
							else if (lastRoom != 31)
							{
								lastRoom = targetRoom;
								targetRoom = 31;
								trTarget.position = waypointC.position;
							}
						}
						else if (targetRoom == 2)
						{
							// Rooms with only two neighbours choose without the dice: they take
							// whichever neighbour is not lastRoom. Arriving at 2 from 1 always
							// continues to 6 (ALD); arriving at 2 from 6 always returns to 1
							// through doorAL.
							if (lastRoom != 6)
							{
								lastRoom = targetRoom;
								targetRoom = 6;
								trTarget.position = waypointALD.position;
							}
							else if (lastRoom != 1)
							{
								lastRoom = targetRoom;
								targetRoom = 1;
								if (!doorAL.GetComponent<Door>().opened)
								{
									doorAL.GetComponent<Door>().activable = true;
									doorAL.animation.Play();
								}
								trTarget.position = waypointA.position;
							}
						}
						else if (targetRoom == 3)
						{
							if (lastRoom != 7)
							{
								lastRoom = targetRoom;
								targetRoom = 7;
								trTarget.position = waypointARD.position;
							}
							else if (lastRoom != 1)
							{
								lastRoom = targetRoom;
								targetRoom = 1;
								if (!doorAR.GetComponent<Door>().opened)
								{
									doorAR.GetComponent<Door>().activable = true;
									doorAR.animation.Play();
								}
								trTarget.position = waypointA.position;
							}
						}
						else if (targetRoom == 6)
						{
							// Room 6 leads through doorABL to BLU, linking the A side rooms to the
							// B side rooms without passing B itself.
							if (lastRoom != 24)
							{
								lastRoom = targetRoom;
								targetRoom = 24;
								if (!doorABL.GetComponent<Door>().opened)
								{
									doorABL.GetComponent<Door>().activable = true;
									doorABL.animation.Play();
								}
								trTarget.position = waypointBLU.position;
							}
							else if (lastRoom != 2)
							{
								lastRoom = targetRoom;
								targetRoom = 2;
								trTarget.position = waypointAL.position;
							}
						}
						else if (targetRoom == 7)
						{
							if (lastRoom != 25)
							{
								lastRoom = targetRoom;
								targetRoom = 25;
								if (!doorABR.GetComponent<Door>().opened)
								{
									doorABR.GetComponent<Door>().activable = true;
									doorABR.animation.Play();
								}
								trTarget.position = waypointBRU.position;
							}
							else if (lastRoom != 3)
							{
								lastRoom = targetRoom;
								targetRoom = 3;
								trTarget.position = waypointAR.position;
							}
						}
						else if (targetRoom == 22)
						{
							// Room 22 (BL): thirds choose BLU, BLD, or back to B through doorBL;
							// BLU and BLD are reached from here with no door.
							if (rollDice < 0.3333333f && lastRoom != 24)
							{
								lastRoom = targetRoom;
								targetRoom = 24;
								trTarget.position = waypointBLU.position;
							}
							else if (rollDice > 0.6666667f && lastRoom != 26)
							{
								lastRoom = targetRoom;
								targetRoom = 26;
								trTarget.position = waypointBLD.position;
							}
							else if (lastRoom != 21)
							{
								lastRoom = targetRoom;
								targetRoom = 21;
								if (!doorBL.GetComponent<Door>().opened)
								{
									doorBL.GetComponent<Door>().activable = true;
									doorBL.animation.Play();
								}
								trTarget.position = waypointB.position;
							}
						}
						else if (targetRoom == 23)
						{
							if (rollDice < 0.3333333f && lastRoom != 25)
							{
								lastRoom = targetRoom;
								targetRoom = 25;
								trTarget.position = waypointBRU.position;
							}
							else if (rollDice > 0.6666667f && lastRoom != 27)
							{
								lastRoom = targetRoom;
								targetRoom = 27;
								trTarget.position = waypointBRD.position;
							}
							else if (lastRoom != 21)
							{
								lastRoom = targetRoom;
								targetRoom = 21;
								if (!doorBR.GetComponent<Door>().opened)
								{
									doorBR.GetComponent<Door>().activable = true;
									doorBR.animation.Play();
								}
								trTarget.position = waypointB.position;
							}
						}
						else if (targetRoom == 24)
						{
							if (lastRoom != 6)
							{
								lastRoom = targetRoom;
								targetRoom = 6;
								if (!doorABL.GetComponent<Door>().opened)
								{
									doorABL.GetComponent<Door>().activable = true;
									doorABL.animation.Play();
								}
								trTarget.position = waypointALD.position;
							}
							else if (lastRoom != 22)
							{
								lastRoom = targetRoom;
								targetRoom = 22;
								trTarget.position = waypointBL.position;
							}
						}
						else if (targetRoom == 25)
						{
							if (lastRoom != 7)
							{
								lastRoom = targetRoom;
								targetRoom = 7;
								if (!doorABR.GetComponent<Door>().opened)
								{
									doorABR.GetComponent<Door>().activable = true;
									doorABR.animation.Play();
								}
								trTarget.position = waypointARD.position;
							}
							else if (lastRoom != 23)
							{
								lastRoom = targetRoom;
								targetRoom = 23;
								trTarget.position = waypointBR.position;
							}
						}
						else if (targetRoom == 26)
						{
							// Room 26 (BLD) leads through doorBCL to CLU, linking the B side rooms
							// to the C side rooms.
							if (lastRoom != 34)
							{
								lastRoom = targetRoom;
								targetRoom = 34;
								if (!doorBCL.GetComponent<Door>().opened)
								{
									doorBCL.GetComponent<Door>().activable = true;
									doorBCL.animation.Play();
								}
								trTarget.position = waypointCLU.position;
							}
							else if (lastRoom != 22)
							{
								lastRoom = targetRoom;
								targetRoom = 22;
								trTarget.position = waypointBL.position;
							}
						}
						else if (targetRoom == 27)
						{
							if (lastRoom != 35)
							{
								lastRoom = targetRoom;
								targetRoom = 35;
								if (!doorBCR.GetComponent<Door>().opened)
								{
									doorBCR.GetComponent<Door>().activable = true;
									doorBCR.animation.Play();
								}
								trTarget.position = waypointCRU.position;
							}
							else if (lastRoom != 23)
							{
								lastRoom = targetRoom;
								targetRoom = 23;
								trTarget.position = waypointBR.position;
							}
						}
						else if (targetRoom == 32)
						{
							if (rollDice < 0.3333333f && lastRoom != 34)
							{
								lastRoom = targetRoom;
								targetRoom = 34;
								trTarget.position = waypointCLU.position;
							}
							else if (rollDice > 0.6666667f && lastRoom != 36)
							{
								lastRoom = targetRoom;
								targetRoom = 36;
								trTarget.position = waypointCLD.position;
							}
							else if (lastRoom != 31)
							{
								lastRoom = targetRoom;
								targetRoom = 31;
								if (!doorCL.GetComponent<Door>().opened)
								{
									doorCL.GetComponent<Door>().activable = true;
									doorCL.animation.Play();
								}
								trTarget.position = waypointC.position;
							}
						}
						else if (targetRoom == 33)
						{
							if (rollDice < 0.3333333f && lastRoom != 35)
							{
								lastRoom = targetRoom;
								targetRoom = 35;
								trTarget.position = waypointCRU.position;
							}
							else if (rollDice > 0.6666667f && lastRoom != 37)
							{
								lastRoom = targetRoom;
								targetRoom = 37;
								trTarget.position = waypointCRD.position;
							}
							else if (lastRoom != 31)
							{
								lastRoom = targetRoom;
								targetRoom = 31;
								if (!doorCR.GetComponent<Door>().opened)
								{
									doorCR.GetComponent<Door>().activable = true;
									doorCR.animation.Play();
								}
								trTarget.position = waypointC.position;
							}
						}
						else if (targetRoom == 34)
						{
							if (lastRoom != 26)
							{
								lastRoom = targetRoom;
								targetRoom = 26;
								if (!doorBCL.GetComponent<Door>().opened)
								{
									doorBCL.GetComponent<Door>().activable = true;
									doorBCL.animation.Play();
								}
								trTarget.position = waypointBLD.position;
							}
							else if (lastRoom != 32)
							{
								lastRoom = targetRoom;
								targetRoom = 32;
								trTarget.position = waypointCL.position;
							}
						}
						else if (targetRoom == 35)
						{
							if (lastRoom != 27)
							{
								lastRoom = targetRoom;
								targetRoom = 27;
								if (!doorBCR.GetComponent<Door>().opened)
								{
									doorBCR.GetComponent<Door>().activable = true;
									doorBCR.animation.Play();
								}
								trTarget.position = waypointBRD.position;
							}
							else if (lastRoom != 33)
							{
								lastRoom = targetRoom;
								targetRoom = 33;
								trTarget.position = waypointCR.position;
							}
						}
						else if (targetRoom == 36)
						{
							// Room 36 (CLD) leads through doorCDL to DLU, the link down into the D
							// side rooms.
							if (lastRoom != 44)
							{
								lastRoom = targetRoom;
								targetRoom = 44;
								if (!doorCDL.GetComponent<Door>().opened)
								{
									doorCDL.GetComponent<Door>().activable = true;
									doorCDL.animation.Play();
								}
								trTarget.position = waypointDLU.position;
							}
							else if (lastRoom != 32)
							{
								lastRoom = targetRoom;
								targetRoom = 32;
								trTarget.position = waypointCL.position;
							}
						}
						else if (targetRoom == 37)
						{
							if (lastRoom != 45)
							{
								lastRoom = targetRoom;
								targetRoom = 45;
								if (!doorCDR.GetComponent<Door>().opened)
								{
									doorCDR.GetComponent<Door>().activable = true;
									doorCDR.animation.Play();
								}
								trTarget.position = waypointDRU.position;
							}
							else if (lastRoom != 33)
							{
								lastRoom = targetRoom;
								targetRoom = 33;
								trTarget.position = waypointCR.position;
							}
						}
						else if (targetRoom == 42)
						{
							// Room 42 (DL) goes on to DLU or returns to D, opening doorDL again on
							// the way back if it is closed.
							if (lastRoom != 44)
							{
								lastRoom = targetRoom;
								targetRoom = 44;
								trTarget.position = waypointDLU.position;
							}
							else if (lastRoom != 41)
							{
								lastRoom = targetRoom;
								targetRoom = 41;
								if (!doorDL.GetComponent<Door>().opened)
								{
									doorDL.GetComponent<Door>().activable = true;
									doorDL.animation.Play();
								}
								trTarget.position = waypointD.position;
							}
						}
						else if (targetRoom == 43)
						{
							if (lastRoom != 45)
							{
								lastRoom = targetRoom;
								targetRoom = 45;
								trTarget.position = waypointDRU.position;
							}
							else if (lastRoom != 41)
							{
								lastRoom = targetRoom;
								targetRoom = 41;
								if (!doorDR.GetComponent<Door>().opened)
								{
									doorDR.GetComponent<Door>().activable = true;
									doorDR.animation.Play();
								}
								trTarget.position = waypointD.position;
							}
						}
						else if (targetRoom == 44)
						{
							if (lastRoom != 36)
							{
								lastRoom = targetRoom;
								targetRoom = 36;
								if (!doorCDL.GetComponent<Door>().opened)
								{
									doorCDL.GetComponent<Door>().activable = true;
									doorCDL.animation.Play();
								}
								trTarget.position = waypointCLD.position;
							}
							else if (lastRoom != 42)
							{
								lastRoom = targetRoom;
								targetRoom = 42;
								trTarget.position = waypointDL.position;
							}
						}
						else if (targetRoom == 45)
						{
							if (lastRoom != 37)
							{
								lastRoom = targetRoom;
								targetRoom = 37;
								if (!doorCDR.GetComponent<Door>().opened)
								{
									doorCDR.GetComponent<Door>().activable = true;
									doorCDR.animation.Play();
								}
								trTarget.position = waypointCRD.position;
							}
							else if (lastRoom != 43)
							{
								lastRoom = targetRoom;
								targetRoom = 43;
								trTarget.position = waypointDR.position;
							}
						}
						
						// Only a real change starts the walk; otherwise the figure stays in
						// LookAround with footsteps silent until a later roll succeeds.
						if (targetRoom != fromRoom)
						{
							animation.CrossFade("Walk");
							audio.Play ();
							getNextWP = false;
						}
					}
					else
					{
						// The arrival tolerance is one frame's step, e.g. 0.6 × 0.0167 ≈ 0.01
						// units at 60 fps, so the walk ends within one step of the target.
						if (Vector3.Distance(tr.position, trTarget.position) > speed*Time.deltaTime)
						{
							// Turns at most 2.5 degrees per frame, not scaled by time, while
							// always moving along its current forward, so changes of direction are
							// walked as curves rather than turned on the spot.
							lookAtTarget.LookAt(trTarget.position);
							tr.rotation = Quaternion.RotateTowards (tr.rotation, lookAtTarget.rotation, 2.5f);
							tr.Translate(0, 0, speed*Time.deltaTime);
						}
						else
						{
							// Arrived: stand, stop the footsteps and wait 5 seconds before the
							// next choice.
							animation.CrossFade("LookAround");
							audio.Stop();
							timer = Time.time + 5;
							getNextWP = true;
						}
					}
				}
			}
			else
			{
				// Runs only once, because setting pause sends every later frame to the paused
				// branch below.
				animation.CrossFade("Alert");
				audio.Stop();
				GlobalVariables.panic = 3; //Panic sets Alert Clip
				timer = Time.time + 2;
				pause = true;
			}
		}
		else if (alert)
		{
			// The jump needs three things at once: the player more than 2 units away, the turn
			// toward the player finished, and the 2 second alert wait over.
			if (Vector3.Distance(tr.position, player.position) > 2.0f && tr.rotation == lookAtTarget.rotation && Time.time > timer) 
			{
				// Fixes the player's height, then puts this object at the player's ground position
				// and steps it 0.7 units back along its own forward, leaving it 0.7 units from the
				// player and facing them; that distance keeps the jump from repeating until the
				// player gets more than 2 units away again.
				player.position = new Vector3 (player.position.x, 0.8f, player.position.z);
				tr.position = new Vector3 (player.position.x, 0.0f, player.position.z);
				tr.Translate(new Vector3 (0,0,-0.7f));
			}
			// Aims at the player's ground point and keeps turning toward it on every paused alert
			// frame, whether or not a jump happened.
			lookAtTarget.LookAt(new Vector3 (player.position.x, 0, player.position.z));
			tr.rotation = Quaternion.RotateTowards (tr.rotation, lookAtTarget.rotation, 2.5f);
		}
	}
}
