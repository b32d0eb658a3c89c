/*
 * A checkpoint trigger: a Truck entering is frozen and completes a task; a truckDump collider
 * staying inside, once dumping is active and sand is loaded, runs dumpPipes and retires this
 * point.
 */
using UnityEngine;

public class taskPointSimple : MonoBehaviour {


	void Start () {
	}
	void OnTriggerEnter(Collider col) {

		if (col.CompareTag("Truck")) {
			Debug.Log("in cehck point");

			// The truck becomes kinematic, so it stops at the checkpoint.
			col.gameObject.GetComponent<Rigidbody>().isKinematic = true;

		
			gameObject.GetComponent<AudioSource> ().Play ();


			GameManager.Instance.TaskComplete();
		}
	}

	void OnTriggerStay(Collider col) {
		if (col.CompareTag ("truckDump")) {
			if (singletonShare.share1.activateDumpTrigger) {
				if (!singletonShare.share1.matDumped && singletonShare.share1.dumpedSand) {
					singletonShare.share1.matDumped = true;
				}
			}
			// matDumped is set and consumed in the same call, so one qualifying frame clears both
			// flags, hides this point and reveals the next finish point.
			if (singletonShare.share1.matDumped) {
				
				Debug.Log ("in simple task stay");
				singletonShare.share1.matDumped = false;
				singletonShare.share1.dumpedSand = false;
				singletonShare.share1.dumpPipes ();

				gameObject.GetComponent<bl_MiniMapItem> ().HideItem ();
				gameObject.SetActive (false);
				singletonShare.share1.setFinishPoint ();
			}
		}
	}
}
