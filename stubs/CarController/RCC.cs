// Stand-in for the car controller plug-in and its camera: the controller only holds whether the
// player may drive it, the camera which car it follows and in which mode. No vehicle physics.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour {
	public bool canControl;
}

public class RCC_Camera : MonoBehaviour {
	public enum CameraMode { TPS, ORBIT }

	public CameraMode cameraMode;
	public GameObject playerCar;

	public void SetPlayerCar (GameObject car) {
		playerCar = car;
	}
}
