/*
 * Clears the shared noObstacle flag while a taskPointObj overlaps and restores it on exit, except
 * on level 11, where the flag is untouched.
 */
using UnityEngine;

public class collisionTrigger : MonoBehaviour {

	void OnTriggerEnter(Collider col){
		if(col.CompareTag ("taskPointObj")){
			if(GameManager.Instance.CurrentLevel != 11){
				singletonShare.share1.noObstacle = false;
			}
		}
	}
	void OnTriggerExit(Collider col){
		if(col.CompareTag ("taskPointObj")){
			if(GameManager.Instance.CurrentLevel != 11){
				singletonShare.share1.noObstacle = true;
			}
		}
	}
}
