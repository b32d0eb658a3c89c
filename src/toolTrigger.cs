/*
 * Reacts to physics contacts between this object and tagged colliders, and which branch runs
 * depends on the configured triggerType. Collisions handle the wrecking ball and the bulldozer.
 * Trigger exits count slide passes for the road maker and the roller, and show or hide this
 * object's renderer. Trigger stays handle digging, claw pickup and crane hooking. Progress
 * counters and flags live on singletonShare.share1, which every instance reads and updates, and
 * most successful actions report to GameManager.Instance.TaskComplete.
 */
using UnityEngine;

public class toolTrigger : MonoBehaviour
{
    public bool ballHook;                                                   // The boolean that checks if the ball has been hooked for crane object.
    public bool digDone;                                                    // The boolean that checks for the completion of the single digging by the backhoe.
    public GameObject craneObject;                                          // The gameobject for the crane vehicle.
    public bool triggerNo;                                                  // The boolean that checks between for the 1st or 2nd assembly of the RoadRoller machine.
    public float heightPercnt;                                              // The value of the percent to which the crane job level gets its height.
    public enum vehicleTrigger {Bulldozer, HookCrane, WreckCrane, Claw, Dig, Drill, RMaker, RoadRoller} // The different types of machines.
    public vehicleTrigger triggerType;                                      // The current machine type.

    void Start()
    {
		
	}

    /// <summary>
    /// Each tag check is paired with a triggerType, so one script placed on many objects acts only
    /// for the role it was given.
    /// </summary>
    private void OnCollisionEnter(Collision col)
    {
        if (col.collider.CompareTag("craneBall") && triggerType == vehicleTrigger.WreckCrane)
        {
            singletonShare.share1.craneDestroy();
        }
        if (col.collider.CompareTag("bull") && triggerType == vehicleTrigger.Bulldozer)
        {
            // GetComponentInChildren searches the bulldozer collider's own object first, then its
            // children, for the particle system to play.
            col.collider.gameObject.GetComponentInChildren<ParticleSystem>().Play();
            // Destroy is deferred until later in the frame, so TaskComplete on the next line still
            // runs.
            Destroy(gameObject);
            GameManager.Instance.TaskComplete();
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("RMakerSlide"))
        {
            // An enabled renderer marks a segment not yet passed, and hiding it below makes later
            // exits skip this block, so each segment counts once.
            if (triggerType == vehicleTrigger.RMaker && gameObject.GetComponent<MeshRenderer>().enabled == true)
            {
                singletonShare.share1.rmakerCounter += 1;
                // The counter is shared by all RMaker segments, and every exit from the 26th on
                // hides and deactivates the crane object when one is assigned.
                if (singletonShare.share1.rmakerCounter >= 26)
                {
					if (craneObject != null) {
						craneObject.GetComponent<bl_MiniMapItem> ().HideItem ();
						craneObject.SetActive (false);
					}
                }
                GameManager.Instance.TaskComplete();
                // Disabling the collider stops further trigger callbacks from this segment.
                gameObject.GetComponent<MeshCollider>().enabled = false;
                gameObject.GetComponent<MeshRenderer>().enabled = false;
            }
            if (triggerType == vehicleTrigger.Drill && gameObject.GetComponent<MeshRenderer>().enabled == true)
            {
                gameObject.GetComponent<MeshRenderer>().enabled = false;
            }
        }
        if (col.CompareTag("RollerSlide"))
        {
            // This is the reverse of RMaker: a hidden renderer marks an unpassed segment, and
            // showing it after the roller exits limits each segment to one count.
            if (triggerType == vehicleTrigger.RoadRoller && gameObject.GetComponent<MeshRenderer>().enabled == false)
            {
                // triggerNo picks which of two shared counters this segment adds to, and each
                // counter reaches 29 independently. For example, the 29th exit from a true segment
                // deactivates craneObject while counter 2 may still be low.
                if (triggerNo == true)
                {
                    singletonShare.share1.roadrollerCounter1 += 1;
                    if (singletonShare.share1.roadrollerCounter1 >= 29)
                    {
						if (craneObject != null) {
							craneObject.GetComponent<bl_MiniMapItem> ().HideItem ();
							craneObject.SetActive (false);
						}
                    }
                }
                else if (triggerNo == false)
                {
                    singletonShare.share1.roadrollerCounter2 += 1;
                    if (singletonShare.share1.roadrollerCounter2 >= 29)
                    {
                        if (craneObject != null)
                        {
                            craneObject.GetComponent<bl_MiniMapItem>().HideItem();
                            craneObject.SetActive(false);
                        }
                    }
                }
                GameManager.Instance.TaskComplete();
                gameObject.GetComponent<MeshCollider>().enabled = false;
                gameObject.GetComponent<MeshRenderer>().enabled = true;
            }
            // An RMaker segment exiting the roller slide is hidden without counting or completing
            // a task.
            if (triggerType == vehicleTrigger.RMaker && gameObject.GetComponent<MeshRenderer>().enabled == true)
            {
                gameObject.GetComponent<MeshRenderer>().enabled = false;
            }
        }
        // Leaving the hook area turns off the hook button that OnTriggerStay turns on.
        if (col.CompareTag("craneHook") && triggerType == vehicleTrigger.HookCrane)
        {
            singletonShare.share1.craneHookAct.interactable = false;
            Debug.Log("crane up");
        }
    }

    /// <summary>
    /// Runs every physics step during an overlap, so each branch relies on flags or disabling to
    /// avoid repeating.
    /// </summary>
    void OnTriggerStay(Collider col)
    {
        if (col.CompareTag("handCol") && triggerType == vehicleTrigger.Dig)
        {
            if (singletonShare.share1.activateDigTrigger == true && singletonShare.share1.handFul == false)
            {
                digDone = true;
                singletonShare.share1.extracttriggerActivated(gameObject);
                singletonShare.share1.setCoroutine("Dump the sand into the truck's trolley.");
            }
        }
        if (col.CompareTag("claw") && triggerType == vehicleTrigger.Claw)
        {
            // Destroying the Rigidbody and parenting the piece to the claw makes it follow the
            // claw, and handFul = true blocks this and other pickups from repeating.
            if (singletonShare.share1.activateDumpTrigger == true && singletonShare.share1.handFul == false && gameObject.GetComponent<Rigidbody>().isKinematic == false)
            {
                digDone = true;
                Destroy(gameObject.GetComponent<Rigidbody>());
                singletonShare.share1.handFul = true;
                transform.parent = col.gameObject.transform;
                if (GameManager.Instance.CurrentLevel == 3)
                {
                    singletonShare.share1.setCoroutine("Now drop the broken piece into the truck's trolley.");
                }
            }
        }
        if (col.CompareTag("craneHook") && triggerType == vehicleTrigger.HookCrane)
        {
            // The hook button stays enabled on every step of the overlap while nothing is carried.
            if (singletonShare.share1.handFul == false)
            {
                singletonShare.share1.craneHookAct.interactable = true;
            }
            if (singletonShare.share1.craneHooked == true && singletonShare.share1.handFul == false)
            {
                singletonShare.share1.handFul = true;
                gameObject.GetComponentInChildren<bl_MiniMapItem>().HideItem();
                // Places craneObject at otherParts[0] of the current machine, scaling only y by
                // heightPercnt. For example, a part at y 10 with heightPercnt 0.5 gives y 5. It is
                // then parented there so it follows.
                craneObject.transform.position = new Vector3(singletonShare.share1.currentMachine.GetComponent<MachineControl>().otherParts[0].transform.position.x, singletonShare.share1.currentMachine.GetComponent<MachineControl>().otherParts[0].transform.position.y * heightPercnt, singletonShare.share1.currentMachine.GetComponent<MachineControl>().otherParts[0].transform.position.z);
                craneObject.transform.SetParent(singletonShare.share1.currentMachine.GetComponent<MachineControl>().otherParts[0].transform);
                if (GameManager.Instance.CurrentLevel == 11)
                {
                    singletonShare.share1.water.SetActive(true);
                }
                singletonShare.share1.craneHookAct.interactable = false;
                singletonShare.share1.tempHooked = gameObject;
				// setFinishPoint is called only while Objectives is above zero.
				if (GameManager.Instance.Objectives > 0) {
					singletonShare.share1.setFinishPoint ();
				}
                // Deactivating this object ends its callbacks, so the hook sequence runs once.
                gameObject.SetActive(false);
            }
        }
    }
}
