/*
 * Runs the death screen as a step machine: it shows red "You died." text, fades it in, then waits
 * at step 2. Nothing here sets step to 3; once it is 3, the code waits 2 seconds, fades the main
 * camera and reloads scene 0.
 */
using UnityEngine;
using System.Collections;

public class GameOver : MonoBehaviour {

	public CameraScript camscript;
	public ParticleEmitter blackSmokeText;
	public TextMesh Texts;
	public Material TextsShader;
	public int step;
	
	private float a; //Text Alpha
	private float timer;
	
	// Use this for initialization
	void Start () {
		GlobalVariables.canBlink = false;
		GlobalVariables.WASDControl = true;
		GlobalVariables.playerControl = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.anyKeyDown)
		{
			Screen.lockCursor = true;
		}

		if (step == 0)
		{
			a = 0;
			GlobalVariables.playerControl = true;
			TextsShader.color = new Color (0.6f, 0, 0);
			Texts.text = "You died.";
			step = 1;
		}
		else if (step == 1)
		{
			if (a < 1)
			{
				// Alpha rises by deltaTime each frame, so the fade-in takes about one second.
				a += Time.deltaTime;
				TextsShader.color = new Color (TextsShader.color.r,TextsShader.color.g,TextsShader.color.b,a);
			}
			else
			{
				step = 2;
			}
		}
		else if (step == 3)
		{
			timer = Time.time + 2;
			step = 4;
		}
		else if (step == 4)
		{
			if (Time.time > timer)
			{
				StartCoroutine (Play());
				step = 5;
			}
		}
	}
	
	//Fade out, then reload the first level after 3 seconds
	IEnumerator Play ()
	{
		Camera.main.SendMessage("fadeOut");
		yield return new WaitForSeconds (3);
		Application.LoadLevel (0);
	}
}
