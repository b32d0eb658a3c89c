/*
 * Task point trigger that reacts to three kinds of overlapping collider, sharing state through
 * singletonShare.share1. A taskPointObj enables the crane hook button, or, once taskPointDump is
 * set, is snapped and parented to pipePos, counted and completed. A truckDump collider starts
 * filling when MachineControl's dump flag is set. A claw with the dig flag set hands its children
 * over to this point.
 */
using UnityEngine;
using ParadoxNotion.Serialization;

public class TaskPointCheck : MonoBehaviour {
	public int truckfillIncre;
	public int truckdumpIncre;
	public Transform pipePos;

	void Start () {
	
	}
	
	 /// <summary>
	 /// Stay fires on every physics step during overlap. The taskPointObj and claw branches disable
	 /// this collider so their completion runs once, while the truckDump branch calls fillDumped on
	 /// every step that matDumped stays true.
	 /// </summary>
	 void OnTriggerStay(Collider col) {
		if(col.CompareTag ("taskPointObj")){
			Debug.Log ("in task dump: 1 ");

			singletonShare.share1.inTaskPoint = true;
			if(singletonShare.share1.taskPointDump == false){
				singletonShare.share1.craneHookAct.interactable = true;
			} else if(singletonShare.share1.taskPointDump == true){

				col.gameObject.GetComponent<BoxCollider>().enabled = false;
				singletonShare.share1.finPointCount++;
				singletonShare.share1.ObjPointCount++;

				this.gameObject.GetComponent<bl_MiniMapItem>().HideItem();
				singletonShare.share1.taskPointTrigger();
				singletonShare.share1.taskPointDump = false;
				col.gameObject.transform.position = pipePos.position;
				col.gameObject.transform.rotation = pipePos.rotation;
				this.gameObject.GetComponent<AudioSource>().Play ();
				col.gameObject.transform.SetParent (pipePos);
				this.gameObject.GetComponent<MeshRenderer>().enabled = false;
				this.gameObject.GetComponent<BoxCollider>().enabled = false;
				singletonShare.share1.craneHookAct.interactable = false;
				Debug.Log ("in task dump: 2 ");

				// On level 7, with Objectives equal to 1, the object is transformed instead of the
				// task being completed; every other case completes it.
				if(GameManager.Instance.CurrentLevel == 7){
					if(GameManager.Instance.Objectives == 1){
						singletonShare.share1.transformObject ();
					} else {
						GameManager.Instance.TaskComplete();
					}
				} else if(GameManager.Instance.CurrentLevel != 7){
					GameManager.Instance.TaskComplete();
				}
			}
		} else if(col.CompareTag ("truckDump")){
			// matDumped latches the first entry: this zone's increments are copied, and the
			// current machine's driving and its first two parts' rotation are locked.
			if(singletonShare.share1.activateDumpTrigger== true && singletonShare.share1.matDumped == false){
				singletonShare.share1.matDumped = true;
				singletonShare.share1.fillIncre = truckfillIncre;
				singletonShare.share1.dumpIncre = truckdumpIncre;
				singletonShare.share1.currentMachine.GetComponent<RCC_CarControllerV3>().canControl = false;
				singletonShare.share1.currentMachine.GetComponent<MachineControl>().parts[0].rotMove = false;
				singletonShare.share1.currentMachine.GetComponent<MachineControl>().parts[1].rotMove = false;				
			}
			if(singletonShare.share1.matDumped == true){
				singletonShare.share1.tempHooked = gameObject;
				singletonShare.share1.fillDumped();
			}
		}else if(col.CompareTag ("claw")){
			if(singletonShare.share1.activateDigTrigger){
				// The loop body disables this trigger's collider on its first pass, yet still
				// completes the task and adds to the count once for each child the claw holds. It
				// counts down, since reparenting a child shortens the list.
				for(int i = col.gameObject.transform.childCount - 1; i >= 0; i--){
					col.gameObject.transform.GetChild(i).position = pipePos.position;
					col.gameObject.transform.GetChild(i).rotation = pipePos.rotation;
					col.gameObject.transform.GetChild(i).gameObject.GetComponent<toolTrigger>().enabled = false;
					col.gameObject.transform.GetChild(i).parent = gameObject.transform;
					this.gameObject.GetComponent<AudioSource>().Play ();
					this.gameObject.GetComponent<BoxCollider>().enabled = false;
					this.gameObject.GetComponent<MeshRenderer>().enabled = false;
					singletonShare.share1.handFul = false;
					GameManager.Instance.TaskComplete();
					singletonShare.share1.finPointCount ++;

					// Objectives is read after TaskComplete in the same pass.
					if(GameManager.Instance.Objectives > 0){
						singletonShare.share1.setFinishPoint();
					}
				}
			}
		}
	}
	
	 void OnTriggerExit(Collider col){	
		// Exit resets only the hook state; taskPointDump and the counters keep their values.
		if(col.CompareTag ("taskPointObj")){	
			singletonShare.share1.inTaskPoint = false;
			singletonShare.share1.craneHookAct.interactable = false;
		}
	}
}
