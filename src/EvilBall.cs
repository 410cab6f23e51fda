using UnityEngine;

public class EvilBall : MonoBehaviour
{
	public int rollin; //Did he get in already?
	public ParticleSystem poofSmoke;
	public GameObject smokeTrail;
	public Collider invisibleWall;
	public GameObject Blink;
	public Animation player;
	public Collider FirstDoor;
	public Material alphas;
	public EvilHang EvilHangScript;
	public VisionCone visionConeScript;
	
	private Transform tr; //Object Transform
	private float speed; //Speed of Ball
	private bool smokeShake; //For the one time the Screen Shakes and the smoke Appear
	
	//Awake is called when the script instance is being loaded.
	private void Awake ()
	{
		tr = transform; //Object Transform
	}

	//Update is called every frame, if the MonoBehaviour is enabled.
	private void Update ()
	{	
		if (rollin == 1) //The play is Ready!
		{
			tr.position = new Vector3 (0, 1.6f, 19.23519f); //Position alignment for the Ball in Order to roll and in front of the Camera
			rollin = 2; //Start Rolling!
		}
		else if (rollin == 2) //Start Rolling condition
		{
			if (tr.position.z > -12.5) //Rolling ending conditions
			{
				if (!audio.isPlaying) //Rolling sound
				{
					audio.Play(); 
				}
				speed-=0.0055f; //Acceleration Update for the Ball
				tr.Rotate(15*speed*Time.deltaTime, 0, 0);//Rolling animation update
				tr.Translate(0, 0, speed*Time.deltaTime, Space.World); //Translation update
				player.Play(); //player camera animation "Playable" 
			}
			else //rolling ending action 
			{
				if (!smokeShake) //The Smoke Trail deploy and the Camera Shake animation are played once
				{
					poofSmoke.Play(); //Smoke Trail Ascends
					invisibleWall.enabled = true; //Smoke Wall appears
					player.Play("PlayerCamShake"); //Player Camera Shake Animation
					alphas.color = new Color (alphas.color.r, alphas.color.g, alphas.color.b, 0); //Player alpha Mask
					Blink.SetActive(true); //Activates the Blink object
					smokeShake = true; //Shake and Poof Once!
				}
				if (speed < 0) //The Ball is still moving, slow it down
				{
					speed+=0.007f; //Come on Stop!
					tr.Rotate (15*speed*Time.deltaTime, 0, 0); //But Keep Rolling
				}
				else //The Ball was destroyed!!
				{
					rollin = 3; //Evil ball no more.
				}
			}
		}
		else if (rollin == 4) //Now Player has blinked again and knows the Ball was destroyed!
		{				
			invisibleWall.enabled = false; //Remove the Wall
			FirstDoor.enabled = true; //Activate the First Goatman Door
			EvilHangScript.enabled = true; //Activate the first Hanged Man Script
			Destroy(smokeTrail); //Destroys the Meshed trail Smoke
			Destroy(gameObject); //Destroys Itself
		}
	}
}//End Class
