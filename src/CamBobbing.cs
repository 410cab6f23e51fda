/*
 * Bobs the camera while WASD control is on and movement input is held. A sine wave sets the
 * vertical offset and a slightly slower one the sideways offset, and both run faster while Left
 * Shift is held. Each frame only the change from the last offset is added to the local position,
 * so the camera never drifts from its base.
 */
using UnityEngine;

public class CamBobbing : MonoBehaviour {

	private float timerv=0.0f;
	private float timerh=0.0f;
	private float bobbingSpeed=0.08f;
	private float bobbingSpeedb=0.07f;
	private float translateChange;
	private float translateChangeb;
	private float lastTranslateChange=0.0f;
	private float lastTranslateChangeb=0.0f;
	private float waveslice=0.0f;
	private float wavesliceb=0.0f;
	private float totalAxes=0f;

	void Update () 
	{
		if(GlobalVariables.WASDControl==true ){
			float horizontal = Input.GetAxis ("Horizontal");
			float vertical = Input.GetAxis ("Vertical");
			if(Input.GetKeyDown(KeyCode.LeftShift)){
				bobbingSpeed=0.2f;
				bobbingSpeedb=0.18f;
			}else if(Input.GetKeyUp(KeyCode.LeftShift)){
				bobbingSpeed=0.08f;
				bobbingSpeedb=0.07f;
			}
			if (Mathf.Abs(horizontal) == 0 && Mathf.Abs(vertical) == 0) 
			{
				//Reset to 0
				timerv = 0.0f;
				timerh=0.0f;
			}
			else
			{
				waveslice = Mathf.Sin (timerv); 
				wavesliceb = Mathf.Sin (timerh); 
				timerv = timerv + bobbingSpeed;
				timerh = timerh + bobbingSpeedb;
				// Both timers are wrapped by the same 2π when the faster vertical one passes it,
				// keeping the waves in step.
				if (timerv > Mathf.PI * 2)
				{
					timerv = timerv - (Mathf.PI * 2);
					timerh = timerh - (Mathf.PI * 2);
				}
			}
			if (waveslice != 0){
				translateChange =waveslice *0.03f;
				// With no input this is 0, so the offset drops to zero on the next frame.
				totalAxes = Mathf.Abs (horizontal) + Mathf.Abs (vertical); 
				totalAxes = Mathf.Clamp (totalAxes, 0.0f, 1.0f); 
				translateChange = totalAxes * translateChange;			
			}else{
				translateChange = Mathf.Lerp (lastTranslateChange, 0, Time.deltaTime*1f);   
			}
			if (wavesliceb != 0){
				translateChangeb =wavesliceb *0.05f;
				translateChangeb = totalAxes * translateChangeb;			
			}else{
				translateChangeb = Mathf.Lerp (lastTranslateChangeb, 0, Time.deltaTime*1f);   
			}
			transform.localPosition+=new Vector3(translateChangeb-lastTranslateChangeb, translateChange-lastTranslateChange, 0f);   
			lastTranslateChange = translateChange;
			lastTranslateChangeb= translateChangeb;
			
		}
	}
}
