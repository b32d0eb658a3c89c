/*
 * Calls GameManager's GameLoose(1) when a Vehicle-tagged collider enters this trigger.
 */
using UnityEngine;

public class ditchFall : MonoBehaviour {

	void Start () {
	
	}
	
	void OnTriggerEnter(Collider col){
		if(col.CompareTag ("Vehicle")){
			GameManager.Instance.GameLoose(1);
		}
	}
}
