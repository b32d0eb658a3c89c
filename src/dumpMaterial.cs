/*
 * Dump zone. A hand collider with the dump flag set calls the shared dump handler on every physics
 * step. A claw with the dig flag set drops all its children as free physics bodies of mass 40.
 */
using UnityEngine;

public class dumpMaterial : MonoBehaviour {
	
	void Start () {
	}
	
	void OnTriggerStay (Collider col) {
		if(col.CompareTag ("handCol")){
			if(singletonShare.share1.activateDumpTrigger == true){
				singletonShare.share1.dumptriggerActivated();
			}
		}else if(col.CompareTag ("claw")){
			if(singletonShare.share1.activateDigTrigger == true){
				// Counts down, since unparenting a child shortens the list.
				for(int i = col.gameObject.transform.childCount - 1; i >= 0; i--){
					// On level 3, each released child counts as two completed tasks.
					if(GameManager.Instance.CurrentLevel == 3){
						GameManager.Instance.TaskComplete();
						GameManager.Instance.TaskComplete();
					}
					col.gameObject.transform.GetChild (i).gameObject.AddComponent<Rigidbody>();
					col.gameObject.transform.GetChild (i).gameObject.GetComponent<Rigidbody>().angularDrag = 10f;
					col.gameObject.transform.GetChild (i).gameObject.GetComponent<Rigidbody>().mass = 40f;
					col.gameObject.transform.GetChild(i).parent = null;
				 } singletonShare.share1.handFul = false;
			}
		}else if(col.gameObject.CompareTag ("truckDump")){
		}
	}
}
