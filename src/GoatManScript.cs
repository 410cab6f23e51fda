/*
 * Turns this object toward the player by at most half a degree per frame, via a LookAt helper.
 */
using UnityEngine;

public class GoatManScript : MonoBehaviour
{
	public Transform lookAtPlayer;
	public Transform playerObject;
	
	private Transform tr;
	
	private void Awake ()
	{
		tr = transform;
	}
	
	private void Update ()
	{
		lookAtPlayer.LookAt (playerObject);
		tr.rotation = Quaternion.RotateTowards (tr.rotation, lookAtPlayer.rotation, 0.5f);
	}
}
