using UnityEngine;

/// <summary>
/// One moving part of a machine, worked by its slider. MachineControl reads these settings each
/// frame: rotMove turns the part by localEuler between minAngle and maxAngle on its axis, transMove
/// moves it by localEuler between minTrans and maxTrans, and transCycle makes it bob.
/// </summary>
public class PartControl : MonoBehaviour {

	public bool move;
	public bool rotMove;
	public bool transMove;
	public bool transCycle;
	public bool checkRot;
	public UnityEngine.UI.Slider control;
	public int axis;
	public float inverse = 1f;
	public float maxAngle;
	public float minAngle;
	public float maxTrans;
	public float minTrans;
	public Vector3 localEuler;
	public Vector3 triggerAngle;
	public float sliderUpMin;
	public float sliderUpMax;
	public float sliderDownMin;
	public float sliderDownMax;
}
