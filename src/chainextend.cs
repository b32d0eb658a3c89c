/*
 * While move is set, steps the chain each frame by slider value. Above 0.5 it lowers the grab
 * object and stretches the chain, below 0.5 it does the reverse, and 0.5 holds.
 */
using UnityEngine;

public class chainextend : MonoBehaviour {
 public GameObject grabObj;
 public bool move;
 public UnityEngine.UI.Slider extend;
 public GameObject head;
	
	void Start () {
	}


	void Update () {
		if(move){
			if(extend.value > .5f){
				// Extending stops at a y scale of 0.355555 or when noObstacle is false, and
				// retracting stops at 0.01.
				if(gameObject.transform.localScale.y < .355555f && singletonShare.share1.noObstacle == true){
					grabObj.transform.position -= new Vector3(0, .659f, 0);
					gameObject.transform.position -= new Vector3(0, .335f, 0);
					gameObject.transform.localScale += new Vector3(0, .005f, 0);
				}
			}else if(extend.value < .5f){
				if(gameObject.transform.localScale.y > .01f){
					grabObj.transform.position += new Vector3(0, .659f, 0);
					gameObject.transform.position += new Vector3(0, .335f, 0);
					gameObject.transform.localScale -= new Vector3(0, .005f, 0);
				}
			}
		}
	
	}
}
