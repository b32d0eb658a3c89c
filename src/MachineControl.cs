/*
 * Moves a machine's parts each frame from their UI sliders: above 0.5 steps a part forward by
 * localEuler, below 0.5 steps it back, and exactly 0.5 holds it. Rotating parts are bounded by
 * signed angle and sliding parts by local position. Parts with checkRot set the shared dig and
 * dump flags on singletonShare.share1 that the trigger scripts read. Parts that are neither
 * movable nor cycling clear both flags.
 */
using UnityEngine;

public class MachineControl : MonoBehaviour {

	public PartControl[] parts;
	public bool isControllable;

	public float angle;
	public float position;
    public float minTran;
    public ParticleSystem[] mechParts;

    private bool maxDone;
    public GameObject[] otherObjects;
    public GameObject[] otherParts;

	void Start(){
        if (otherObjects.Length > 0)
        {
            for (int i = 0; i < otherObjects.Length; i++)
            {
            }
        }
	}

	void Update () {
		// When isControllable is false, nothing moves and the shared flags keep their last values.
		if(isControllable){
			// Parts run in array order, so a later part can overwrite a flag that an earlier part
			// set in the same frame.
			for(int a = 0; a < parts.Length; a++){
				if(parts[a].move){
					if(parts[a].control.value != .5f){
						if(parts[a].rotMove){
							if(parts[a].control.value > .5f){
								if(parts[a].axis == 0){
									angle = parts[a].transform.localEulerAngles.x;
								}else if(parts[a].axis == 1){
									angle = parts[a].transform.localEulerAngles.y;
								}else if(parts[a].axis == 2){
									angle = parts[a].transform.localEulerAngles.z;
								}
								// localEulerAngles reads 0 to 360, and this maps it to -180 to
								// 180, so 350 becomes -10. When multiplied by an inverse of -1, an
								// angle of -30 is compared as 30.
								angle = (angle > 180) ? angle - 360 : angle;
								// The step is applied while the part is still under the limit, so
								// it can pass maxAngle by up to one step.
								if((angle* parts[a].inverse) < parts[a].maxAngle){
									parts[a].transform.localEulerAngles += parts[a].localEuler;
								}
								
								
								if(parts[a].checkRot){
									// The dig window is tested on raw x from 0 to 360, not on the
									// signed angle, whatever the part's axis.
									if(parts[a].transform.localEulerAngles.x >= parts[a].sliderUpMin){
										if(parts[a].transform.localEulerAngles.x <= parts[a].sliderUpMax){
											Debug.Log ("hand dig");
											singletonShare.share1.activateDigTrigger = true;
										} else {
											singletonShare.share1.activateDigTrigger = false;
										}
									} else {
										singletonShare.share1.activateDigTrigger = false;
									}
								}
							}else if(parts[a].control.value < .5f){
								if(parts[a].axis == 0){
									angle = parts[a].transform.localEulerAngles.x;
								}else if(parts[a].axis == 1){
									angle = parts[a].transform.localEulerAngles.y;
								}else if(parts[a].axis == 2){
									angle = parts[a].transform.localEulerAngles.z;
								}
								angle = (angle > 180) ? angle - 360 : angle;
								if((angle* parts[a].inverse) > parts[a].minAngle){
									parts[a].transform.localEulerAngles -= parts[a].localEuler;
								}

								
								if(parts[a].checkRot){
									if(parts[a].transform.localEulerAngles.x >= parts[a].sliderDownMin){
										if(parts[a].transform.localEulerAngles.x <= parts[a].sliderDownMax){
											Debug.Log ("hand dump");
											singletonShare.share1.activateDumpTrigger = true;
										
										}else{
											singletonShare.share1.activateDumpTrigger = false;
										}
									} else {
										singletonShare.share1.activateDumpTrigger = false;
									}
								}
							}
							// Stored after this frame's step, whether or not the limit allowed
							// one.
							parts[a].triggerAngle = parts[a].transform.localEulerAngles;
						}else if(parts[a].transMove){
							if(parts[a].control.value > .5f){
								if(parts[a].axis == 0){
									position = parts[a].transform.localPosition.x;
								}else if(parts[a].axis == 1){
									position = parts[a].transform.localPosition.y;
								}else if(parts[a].axis == 2){
									position = parts[a].transform.localPosition.z;
								}
								// Sliding limits compare the raw coordinate, with no sign mapping
								// and no inverse.
								if(position < parts[a].maxTrans){
									parts[a].transform.localPosition += parts[a].localEuler;
                                    minTran = position;

                                    Debug.Log("in position");
								}
								
								if(parts[a].checkRot){
									// Windows for sliding parts are also read on local x only.
									if(parts[a].transform.localPosition.x >= parts[a].sliderUpMin){
										if(parts[a].transform.localPosition.x <= parts[a].sliderUpMax){
											singletonShare.share1.activateDigTrigger = true;
										} else {
											singletonShare.share1.activateDigTrigger = false;
										}
									} else {
										singletonShare.share1.activateDigTrigger = false;
									}
								}
							}else if(parts[a].control.value < .5f){
								if(parts[a].axis == 0){
									position = parts[a].transform.localPosition.x;
								}else if(parts[a].axis == 1){
									position = parts[a].transform.localPosition.y;
								}else if(parts[a].axis == 2){
									position = parts[a].transform.localPosition.z;
								}
								if(position > parts[a].minTrans){
									parts[a].transform.localPosition -= parts[a].localEuler;
								}
								
								if(parts[a].checkRot){
									if(parts[a].transform.localPosition.x >= parts[a].sliderDownMin){
										if(parts[a].transform.localPosition.x <= parts[a].sliderDownMax){
											Debug.Log ("hand dump");
											singletonShare.share1.activateDumpTrigger = true;
									
										}else{
											singletonShare.share1.activateDumpTrigger = false;
										}
									} else {
										singletonShare.share1.activateDumpTrigger = false;
									}
								}
							}
						}
					}
				}else if(parts[a].transCycle){
					Debug.Log ("in cycle ");
					// The slider is ignored here. y follows sin(Time.time × maxTrans), so maxTrans
					// sets the speed in radians per second, the amplitude is one unit, and x and z
					// are pinned to 0.
					parts[a].transform.localPosition = new Vector3(0f, Mathf.Sin (Time.time * parts[a].maxTrans), 0f);
				}
				else {
					singletonShare.share1.activateDigTrigger = false;
					singletonShare.share1.activateDumpTrigger = false;
				}
			
			}
		}
	}
}
