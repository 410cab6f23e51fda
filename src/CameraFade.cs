/*
 * Receives the fadeOut message that the endings and the game over send to the main camera before
 * a level loads. From then on it fades the black overlay material from clear to opaque over the
 * three seconds that they wait.
 */
using UnityEngine;

public class CameraFade : MonoBehaviour {

	public Material overlay;
	private bool fading;
	private float a;

	void fadeOut(){
		fading = true;
		a = 0;
	}

	void Update () {
		if(fading && a < 1){
			a = Mathf.Clamp(a + Time.deltaTime / 3f, 0f, 1f);
			overlay.color = new Color(0, 0, 0, a);
		}
	}
}
