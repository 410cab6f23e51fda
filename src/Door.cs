/*
 * Each time another script sets activable, toggles the opened flag, plays the matching open or
 * close clip once and clears activable.
 */
using UnityEngine;

public class Door : MonoBehaviour {
	public bool opened;
	public bool activable;

	public AudioClip open;
	public AudioClip close;

	void Update () {
		if(activable){
			if(opened){
				audio.clip = close;
				audio.Play();
				opened = false;
			}else{
				audio.clip = open;
				audio.Play();
				opened = true;
			}
			activable = false;
		}
		
	}
}
