/*
 * Sets panic to 2 once the player comes within 3 units, then removes this component.
 */
using UnityEngine;

public class HangedHang : MonoBehaviour
{
	public Transform player;
	
	private Transform tr;
	
	private void Awake ()
	{
		tr = transform;
	}

	void Update ()
	{
		if (Vector3.Distance(tr.position, player.position) < 3)
		{
			GlobalVariables.panic = 2;
			Destroy (this);
		}
	}
}
