/*
 * Only logs a message when a collision begins with a collider tagged toExtract.
 */
using UnityEngine;

public class handTrigger : MonoBehaviour {

	void Start () {
	
	}
	
	void OnCollisionEnter (Collision col) {
		if(col.collider.CompareTag ("toExtract")){
			Debug.Log ("in Sand");
		}
	}
	
	
}
