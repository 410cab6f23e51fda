/*
 * Turns this object toward the player by aiming a helper transform at it, then rotating at most
 * 7.5 degrees per frame toward that aim.
 */
using UnityEngine;

public class LookAtPlayer : MonoBehaviour 
{
	public Transform playerObject;
	public Transform lookAt;
	
	private Transform tr;
	
	void Awake()
	{
		tr = transform;
	}
	
	void Update () 
	{
		lookAt.LookAt(playerObject);
		
		tr.rotation = Quaternion.RotateTowards(tr.rotation,lookAt.rotation,7.5f);
		

	}
}
