/*
 * Once activable is set, slides the drawer out along its local z axis at one unit per second until
 * local z reaches 0.2. For ID 1 to 10 it then sets CutScenes.step to 700 plus ID to show that
 * message, and zeroes ID. On the next frame, ID 0 lowers sanity by one, moves the object to layer
 * 0 and disables this script.
 */
using UnityEngine;

public class Drawer : MonoBehaviour {
	public int ID;
	public bool activable;

	public GameObject hallu;
	public CutScenes cutSceneScript;
	 Transform tr;
	 
	 void Awake(){
    	tr = transform;
    	// Finds the manager by name, replacing any value set in the inspector. If no
    	// CutSceneManager object exists, GetComponent throws.
    	cutSceneScript = GameObject.Find("CutSceneManager").GetComponent<CutScenes>();
    }

	void Update () {
		if(activable){
			if(tr.localPosition.z < 0.2f){
				tr.Translate(0, 0, Time.deltaTime);
			}else if(ID == 1){
				cutSceneScript.step = 701;
				ID = 0;
			}else if(ID == 2){
				cutSceneScript.step = 702;
				ID = 0;
			}else if(ID == 3){
				cutSceneScript.step = 703;
				ID = 0;
			}else if(ID == 4){
				cutSceneScript.step = 704;
				ID = 0;
			}else if(ID == 5){
				cutSceneScript.step = 705;
				ID = 0;
			}else if(ID == 6){
				cutSceneScript.step = 706;
				ID = 0;
			}else if(ID == 7){
				cutSceneScript.step = 707;
				ID = 0;
			}else if(ID == 8){
				cutSceneScript.step = 708;
				ID = 0;
			}else if(ID == 9){
				cutSceneScript.step = 709;
				ID = 0;
			}else if(ID == 10){
				cutSceneScript.step = 710;
				ID = 0;
			}else if(ID == 0){
				GlobalVariables.sanity -= 1;
				gameObject.layer = 0;
				this.enabled = false;
			}
		}
	}
}
