/*
 * Records this object as the shared tempcraneBall while a crane ball or drill overlaps it, and
 * clears it on exit.
 */
using UnityEngine;

public class craneballTrigger : MonoBehaviour {

	void OnTriggerEnter (Collider col) {
		if(col.CompareTag ("craneBall") || col.CompareTag ("drill")){
			singletonShare.share1.tempcraneBall = this.gameObject;
		}
	}
	
	void OnTriggerExit (Collider col) {
		if(col.CompareTag ("craneBall") || col.CompareTag ("drill")){
			singletonShare.share1.tempcraneBall = null;
		}
	}
}
