/*
 * Copies the ball's position onto this object each frame, not its rotation.
 */
using UnityEngine;

public class EvilBallSmoke : MonoBehaviour
{
	public Transform evilBall;
	
	private Transform tr; 
	
	private void Awake ()
	{
		tr = transform; 
	}
	
	private void Update ()
	{
		tr.position = evilBall.position;
	}
}
