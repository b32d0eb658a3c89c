/*
 * Configures each level, tracks which machine the player controls, and holds the shared flags and
 * task callbacks that trigger scripts use during play. Start publishes the instance in the static
 * share1 and calls LevelSettings, which picks the level's machines, items, dialog text and camera,
 * and on most levels hides every tagged finish and objective point. setFinishPoint and setObjPoint
 * then reveal those points one at a time, using finPointCount and ObjPointCount as indexes.
 * enterVehicle and fullBreaking freeze or release machines by toggling their Rigidbody kinematic
 * state. Callbacks such as dumptriggerActivated, fillDumped and taskPointTrigger report progress
 * to GameManager and move the visible points on, and setCoroutine shows a timed dialog message.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.Vehicles.Car;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Cameras;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using System.Collections.Generic;
public class singletonShare : MonoBehaviour {


	/// <summary>
	/// Assigned in Start, not at declaration, so other scripts that reach the shared flags through
	/// it see null until this Start has run.
	/// </summary>
	public static singletonShare share1;
	/// <summary>
	/// Reached both through indexesArray and by fixed indexes in this class (0 in the dump and pipe
	/// callbacks, 3 on the paver levels, 6 for the level 3, 6 and 8 handover), so its order must
	/// match those numbers.
	/// </summary>
	public GameObject[] machines;

	/// <summary>
	/// Parallel to machines: entry i is the control panel for machines[i]. Entries may be null;
	/// LevelSettings and enterVehicle check for that before toggling.
	/// </summary>
	public GameObject [] machineControls;

	public GameObject controllerButtons;

	public ItemVarStruct[] levelItems;

	/// <summary>
	/// Indexes into levelItems; LevelSettings activates the item of each listed entry for the
	/// current level.
	/// </summary>
	public int[] levelItemsIndex;

	public GameObject tempcraneBall;

	/// <summary>
	/// Machine indexes usable on the current level; the first is the starting machine and
	/// enterVehicle cycles through them in order.
	/// </summary>
	public int[] indexesArray;

	public GameObject currentMachine;

	public GameObject carControls;
	public GameObject switchButton;
	public GameObject orbitTouch;

	public GameObject rccCam;
	public GameObject heliCam;

	public GameObject craneCam;
	public GameObject craneOrbitCam;
	public Transform[] craneCamPos;

	public GameObject minimapObj;

	public Button craneHookAct;

	public Button handBrakeButton;
	public Button camswitcher;
	public Button machineswitcher;


	public GameObject hook;

	public GameObject craneChain;


	public GameObject player;
	

	public bool inVehicle;

	/// <summary>
	/// Index into machines of the controlled machine; most callbacks act on
	/// machines[vehicleIncrement].
	/// </summary>
	public int vehicleIncrement;
	/// <summary>
	/// Position within indexesArray, kept apart from vehicleIncrement so enterVehicle can wrap
	/// around the list.
	/// </summary>
	public int counterIndex;
	public bool activateDigTrigger;
	public bool activateDumpTrigger;
	public bool activateDrillTrigger;
	public bool handFul;
	public bool dumpedSand;
	public bool taskPointDump;
	public bool craneDestroyed;
	public bool craneHooked;
	public GameObject tempHooked;
	public GameObject hookLower;

	/// <summary>
	/// True while fullBreaking holds the machine kinematic; enterVehicle resets it to false for the
	/// newly selected machine.
	/// </summary>
	public bool fullbreaked;
	public Sprite pressedButton;
	/// <summary>
	/// Released-look brake sprite, restored when the brake is released or the machine is switched.
	/// </summary>
	public Sprite tempSprite;

	public GameObject handBreak;

	public bool inTaskPoint;

	public int dumpObjectCounter;

	public bool camSwitch;

	/// <summary>
	/// Parallel to dumpObjectheight and indexed by fillIncre: fillDumped raises dumpObjects[i]
	/// until its y reaches dumpObjectheight[i].
	/// </summary>
	public GameObject[] dumpObjects;

	public float[] dumpObjectheight;


	public bool matDumped;

	public int truckTrolleyCloseCount;
	public bool truckTrolleyCloseCheck;
	public int fillIncre;
	public int dumpIncre;

	public GameObject dialog;
	public GameObject gsfGameControl;
	/// <summary>
	/// Holds the most recently started dialog coroutine; each new start overwrites it.
	/// </summary>
	IEnumerator coroutine;

	public string mainDialog;
	public bool isMainDialogOn;

	public GameObject[] finishPoints;


	/// <summary>
	/// Index into finishPoints; setFinishPoint reveals that entry, so it must be incremented before
	/// the call to move on to the next point.
	/// </summary>
	public int finPointCount;


	public GameObject[] ObjPoints;
	/// <summary>
	/// Index into ObjPoints, used by setObjPoint the same way finPointCount is used for finish
	/// points.
	/// </summary>
	public int ObjPointCount;

	public int rmakerCounter;

	public int roadrollerCounter1;
	public int roadrollerCounter2;	


	public GameObject[] taskPointKill;

	/// <summary>
	/// The finPointCount value at which, on levels 3, 6 and 8, setFinishPoint hands control from
	/// the crane to machines[6].
	/// </summary>
	public int switchVehiclePoint;

	public Transform paverPos;

	/// <summary>
	/// Selects which views camSitch toggles: the crane and crane orbit cameras when true, RCC
	/// camera modes when false.
	/// </summary>
	public bool craneLevel;


	public bool noObstacle;

	public GameObject water;


	void Start () {

		craneHookAct.interactable = false;
		camSwitch = true;
		share1 = this;


		// Reset before LevelSettings so that level cases which use machines[vehicleIncrement]
		// before its final loop (levels 1 and 2) act on machines[0].
		vehicleIncrement = 0;


		orbitTouch.SetActive(false);
		
		
		LevelSettings(GameManager.Instance.CurrentLevel);


		// Captured before any brake press so enterVehicle can restore the released look.
		tempSprite = handBreak.GetComponent<Image>().sprite;

		// Taken after LevelSettings because its final loop sets vehicleIncrement to the level's
		// first machine, e.g. 3 on level 5.
		currentMachine = machines[vehicleIncrement];



		machines[vehicleIncrement].GetComponent<MachineControl>().isControllable = true;
		minimapObj.GetComponent<bl_MiniMap>().SetTarget(machines[vehicleIncrement]);
		dialog.SetActive(false);
	}
	public void LevelSettings(int levelNo) 
	{

		// Each case sets the machine and item lists, the dialog text and the camera. Crane cases
		// also hide the hand brake and machine switcher and place craneCam at one craneCamPos
		// entry; getFinishPoints must run before setFinishPoint, which indexes the gathered array.
		switch (levelNo) {

		case 1:
			indexesArray = new int[]{0,1};
			levelItemsIndex = new int[]{0};
			craneLevel = false;
			mainDialog = "Level 1:   Drive the truck to the digging site indicated with the green icon on the minimap. Then dump sand into the truck and drive the truck to the construction warehouse.";
			setCoroutine (mainDialog);
			// Gathers and hides all finish points, then setFinishPoint reveals the first one,
			// since finPointCount is still 0 here.
			getFinishPoints ();
			setFinishPoint ();
			rccCam.SetActive (true);
			rccCam.GetComponent<RCC_Camera> ().SetPlayerCar (machines [vehicleIncrement]);
			machines [vehicleIncrement].GetComponent<RCC_CarControllerV3> ().canControl = true;

			controllerButtons.SetActive (true);
			craneHookAct.gameObject.SetActive (false);
			break;

		case 2:
			indexesArray = new int[]{0};
			levelItemsIndex = new int[]{3};
			mainDialog = "Level 2:   Drive truck the and dump the crushed stones on the area located in the construction site.";
			setCoroutine (mainDialog);
			getFinishPoints ();
			setFinishPoint ();
			rccCam.SetActive (true);
			rccCam.GetComponent<RCC_Camera> ().SetPlayerCar (machines [vehicleIncrement]);
			machines [vehicleIncrement].GetComponent<RCC_CarControllerV3> ().canControl = true;
			controllerButtons.SetActive (true);
			craneHookAct.gameObject.SetActive (false);
			break;

		case 3:
			indexesArray = new int[]{4,6};
			levelItemsIndex = new int[]{};
			mainDialog = "Level 3:   Pick up the pillars from the construction site and load them onto the flatbed truck. Then drive the truck to the bridge construction site.";
			setCoroutine (mainDialog);

			craneLevel = true;
			craneCam.SetActive (true);

			craneCam.transform.position = craneCamPos [0].position;
			craneCam.transform.rotation = craneCamPos [0].rotation;
			handBrakeButton.gameObject.SetActive (false);
			machineswitcher.gameObject.SetActive (false);


			getFinishPoints ();
			getObjPoints ();
			// setFinishPoint runs below with finPointCount 0, so no handover happens yet; it
			// happens once finPointCount reaches 1.
			switchVehiclePoint = 1;

			setFinishPoint ();
			setObjPoint ();

			break;
	
		case 4:
			indexesArray = new int[]{2};
			levelItemsIndex = new int[]{};
			mainDialog = "Level 4:   Place the pillars and then the bridge parts.";
			setCoroutine (mainDialog);

			handBrakeButton.gameObject.SetActive (false);
			machineswitcher.gameObject.SetActive (false);
			craneLevel = true;
			craneCam.SetActive (true);

			craneCam.transform.position = craneCamPos [1].position;
			craneCam.transform.rotation = craneCamPos [1].rotation;
			getFinishPoints ();
			getObjPoints ();

			setFinishPoint ();
			setObjPoint ();

			break;

		case 5:
			indexesArray = new int[]{3};
			levelItemsIndex = new int[]{1};

			mainDialog = "Level 5:   Drive the paver to carpet the bridge.";
			setCoroutine (mainDialog);

			rccCam.SetActive (true);

			// Machine 3 is named directly because vehicleIncrement still holds 0 here; the loop
			// after the switch sets it to 3.
			rccCam.GetComponent<RCC_Camera> ().SetPlayerCar (machines [3]);
			machines [3].GetComponent<RCC_CarControllerV3> ().canControl = true;
			controllerButtons.SetActive (true);
			craneHookAct.gameObject.SetActive (false);

			break;
		case 6:
			indexesArray = new int[]{4,6};
			levelItemsIndex = new int[]{};
			mainDialog = "Level 6:   Load the flatbed with cement slabs and transport them to the bridge site.";
			setCoroutine (mainDialog);

			handBrakeButton.gameObject.SetActive (false);
			machineswitcher.gameObject.SetActive (false);
			craneLevel = true;
			craneCam.SetActive (true);

			craneCam.transform.position = craneCamPos [0].position;
			craneCam.transform.rotation = craneCamPos [0].rotation;
			getFinishPoints ();
			getObjPoints ();
			// With finPointCount starting at 0, the handover to machines[6] happens only after two
			// finish points have been passed.
			switchVehiclePoint = 2;

			setFinishPoint ();
			setObjPoint ();
			// Preset so that checks requiring dumpedSand pass on this level without a prior
			// extraction.
			dumpedSand = true;

			break;

		case 7:
			indexesArray = new int[]{5};
			levelItemsIndex = new int[]{};
			mainDialog = "Level 7:   Now place the slabs, one by one, to block the canal water.";
			setCoroutine (mainDialog);

			handBrakeButton.gameObject.SetActive (false);
			machineswitcher.gameObject.SetActive (false);
			craneLevel = true;
			craneCam.SetActive (true);

			craneCam.transform.position = craneCamPos [3].position;
			craneCam.transform.rotation = craneCamPos [3].rotation;
			getFinishPoints ();
			getObjPoints ();

			setFinishPoint ();
			setObjPoint ();

			break;

		case 8:
			indexesArray = new int[]{4,6};
			levelItemsIndex = new int[]{};
			mainDialog = "Level 8:   Now load the flatbed truck with pillars and drive the truck to the bridge site, indicated with the green mark.";
			setCoroutine (mainDialog);

			handBrakeButton.gameObject.SetActive (false);
			machineswitcher.gameObject.SetActive (false);
			craneLevel = true;
			craneCam.SetActive (true);

			craneCam.transform.position = craneCamPos [0].position;
			craneCam.transform.rotation = craneCamPos [0].rotation;
			switchVehiclePoint = 1;
			water.SetActive (false);
			getFinishPoints ();
			getObjPoints ();

			setFinishPoint ();
			setObjPoint ();

			break;

		case 9:
			indexesArray = new int[]{5};
			levelItemsIndex = new int[]{};
			mainDialog = "Level 9:   The pillars have been placed, just install the briage parts to complete the task.";
			setCoroutine (mainDialog);

			handBrakeButton.gameObject.SetActive (false);
			machineswitcher.gameObject.SetActive (false);
			water.SetActive (false);
			craneLevel = true;
			craneCam.SetActive (true);

			craneCam.transform.position = craneCamPos [2].position;
			craneCam.transform.rotation = craneCamPos [2].rotation;
			getFinishPoints ();
			getObjPoints ();

			setFinishPoint ();
			setObjPoint ();

			break;

		case 10:
			indexesArray = new int[]{3};
			levelItemsIndex = new int[]{1,4};

			// The paver is moved to paverPos before the camera is attached to it.
			machines [3].transform.position = paverPos.position;
			water.SetActive (false);

			rccCam.SetActive (true);

			rccCam.GetComponent<RCC_Camera> ().SetPlayerCar (machines [3]);
			machines [3].GetComponent<RCC_CarControllerV3> ().canControl = true;


			mainDialog = "Carpet the road with the paver to complete the bridge.";
			setCoroutine (mainDialog);
			controllerButtons.SetActive (true);
			craneHookAct.gameObject.SetActive (false);
			break;

		case 11:
			indexesArray = new int[]{5};
			levelItemsIndex = new int[]{1,4};
			controllerButtons.SetActive (true);
			mainDialog = "Remove the slabs to reconnect the canal water.";
			setCoroutine (mainDialog);
			water.SetActive (false);
			handBrakeButton.gameObject.SetActive (false);
			machineswitcher.gameObject.SetActive (false);

			craneLevel = true;
			craneCam.SetActive (true);

			craneCam.transform.position = craneCamPos [3].position;
			craneCam.transform.rotation = craneCamPos [3].rotation;
			// Finish points are gathered and revealed here, but objective points are not gathered
			// on this level.
			getFinishPoints ();
			setFinishPoint ();
			dumpedSand = true;

			break;

		case 12:
		
			indexesArray = new int[]{7};
			levelItemsIndex = new int[]{};

			machines [0].GetComponent<MachineControl>().otherObjects [1].SetActive (true);

			heliCam.SetActive (true);

			mainDialog = "Two buildings need to be connected with a pedestrian bridge, fly the helicopter and place the parts one by one.";
			setCoroutine (mainDialog);
			handBrakeButton.gameObject.SetActive (false);
			machineswitcher.gameObject.SetActive (false);
			camswitcher.gameObject.SetActive (false);
			getFinishPoints ();
			getObjPoints ();
			setObjPoint ();
			setFinishPoint ();
			break;

		case 13:
			indexesArray = new int[]{2};
			levelItemsIndex = new int[]{};
			mainDialog = "Place the pillars and then the bridge parts.";
			setCoroutine (mainDialog);

			handBrakeButton.gameObject.SetActive (false);
			machineswitcher.gameObject.SetActive (false);
			craneLevel = true;
			craneCam.SetActive (true);

			craneCam.transform.position = craneCamPos [1].position;
			craneCam.transform.rotation = craneCamPos [1].rotation;
			getFinishPoints ();
			getObjPoints ();

			setFinishPoint ();
			setObjPoint ();

			break;

		case 14:
			indexesArray = new int[]{3};
			levelItemsIndex = new int[]{1};

			mainDialog = "Drive the paver to carpet the bridge.";
			setCoroutine (mainDialog);

			rccCam.SetActive (true);

			rccCam.GetComponent<RCC_Camera> ().SetPlayerCar (machines [3]);
			machines [3].GetComponent<RCC_CarControllerV3> ().canControl = true;
			controllerButtons.SetActive (true);
			craneHookAct.gameObject.SetActive (false);

			break;

		case 15:
			indexesArray = new int[]{5};
			levelItemsIndex = new int[]{};
			mainDialog = "Now place the slabs, one by one, to block the canal water.";
			setCoroutine (mainDialog);

			handBrakeButton.gameObject.SetActive (false);
			machineswitcher.gameObject.SetActive (false);
			craneLevel = true;
			craneCam.SetActive (true);

			craneCam.transform.position = craneCamPos [3].position;
			craneCam.transform.rotation = craneCamPos [3].rotation;
			getFinishPoints ();
			getObjPoints ();

			setFinishPoint ();
			setObjPoint ();

			break;

		case 16:
			indexesArray = new int[]{5};
			levelItemsIndex = new int[]{};
			mainDialog = "The pillars have been placed, just install the briage parts to complete the task.";
			setCoroutine (mainDialog);

			handBrakeButton.gameObject.SetActive (false);
			machineswitcher.gameObject.SetActive (false);
			water.SetActive (false);
			craneLevel = true;
			craneCam.SetActive (true);

			craneCam.transform.position = craneCamPos [2].position;
			craneCam.transform.rotation = craneCamPos [2].rotation;
			getFinishPoints ();
			getObjPoints ();

			setFinishPoint ();
			setObjPoint ();

			break;

		case 17:
			indexesArray = new int[]{3};
			levelItemsIndex = new int[]{1,4};

			machines [3].transform.position = paverPos.position;
			water.SetActive (false);

			rccCam.SetActive (true);

			rccCam.GetComponent<RCC_Camera> ().SetPlayerCar (machines [3]);
			machines [3].GetComponent<RCC_CarControllerV3> ().canControl = true;
			controllerButtons.SetActive (true);

			mainDialog = "Carpet the road with the paver to complete the bridge.";
			setCoroutine (mainDialog);
			craneHookAct.gameObject.SetActive (false);
			break;

		case 18:
			indexesArray = new int[]{5};
			levelItemsIndex = new int[]{1,4};
			controllerButtons.SetActive (true);
			mainDialog = "Remove the slabs to reconnect the canal water.";
			setCoroutine (mainDialog);
			water.SetActive (false);
			handBrakeButton.gameObject.SetActive (false);
			machineswitcher.gameObject.SetActive (false);

			craneLevel = true;
			craneCam.SetActive (true);

			craneCam.transform.position = craneCamPos [3].position;
			craneCam.transform.rotation = craneCamPos [3].rotation;
			getFinishPoints ();
			setFinishPoint ();
			dumpedSand = true;

			break;

		case 19:
			indexesArray = new int[]{7};
			levelItemsIndex = new int[]{};

			machines [0].GetComponent<MachineControl>().otherObjects [1].SetActive (true);

			heliCam.SetActive (true);

			mainDialog = "Two buildings need to be connected with a pedestrian bridge, fly the helicopter and place the parts one by one.";
			setCoroutine (mainDialog);
			handBrakeButton.gameObject.SetActive (false);
			machineswitcher.gameObject.SetActive (false);
			camswitcher.gameObject.SetActive (false);
			getFinishPoints ();
			getObjPoints ();
			setObjPoint ();
			setFinishPoint ();
			break;
		}


		// Activates each listed machine; only the first becomes vehicleIncrement and gets its
		// control panel shown. Level 3, {4,6}: machines 4 and 6 appear, vehicleIncrement becomes
		// 4, machineControls[4] is shown.
		for (int a = 0; a < indexesArray.Length; a++) {

			machines [indexesArray [a]].SetActive (true);
			if (a == 0) {
				vehicleIncrement = indexesArray [a];
				if (machineControls [indexesArray [a]] != null) {
					machineControls [indexesArray [a]].SetActive (true);
				}
			}
		}
		// Level 10, {1,4}: activates levelItems[1].item and levelItems[4].item; an empty list
		// activates nothing.
		for (int b = 0; b < levelItemsIndex.Length; b++) {
			levelItems [levelItemsIndex [b]].item.SetActive (true);
		}

	}

	void setSittingPrefab()
	{
	}


	void setVehiclePrefab()
	{
	}

	/// <summary>
	/// Switches control to the next machine in indexesArray: the current one is frozen and its
	/// panel hidden, then the next one gets the camera, minimap, panel and control.
	/// </summary>
	public void enterVehicle(){

		machines[vehicleIncrement].GetComponent<RCC_CarControllerV3>().canControl = false;

		machines [vehicleIncrement].GetComponent<MachineControl> ().isControllable = false;



		// Turning interpolation off and making the body kinematic holds the machine left behind in
		// place.
		machines[vehicleIncrement].GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.None;
		machines[vehicleIncrement].GetComponent<Rigidbody>().isKinematic = true;

		if (machineControls [vehicleIncrement] != null) {
			machineControls [vehicleIncrement].SetActive (false);
		}

		// Wraps around: with {0,1}, counterIndex 0 becomes 1 (machine 1); the next call gives 2,
		// which resets to 0 (machine 0).
		counterIndex++;
		if (counterIndex >= indexesArray.Length) {
			counterIndex = 0;
		}
		vehicleIncrement = indexesArray[counterIndex];

		if (machineControls [vehicleIncrement] != null) {
			machineControls [vehicleIncrement].SetActive (true);
		}
		// Machine 6 gets no hand brake button; every other machine shows it.
		if (vehicleIncrement == 6) {
			handBrakeButton.gameObject.SetActive (false);
		} else {
			handBrakeButton.gameObject.SetActive (true);
		}
		rccCam.GetComponent<RCC_Camera> ().SetPlayerCar (machines [vehicleIncrement]);
		rccCam.GetComponent<RCC_Camera> ().cameraMode = RCC_Camera.CameraMode.TPS;
		orbitTouch.SetActive (false);

		// The newly selected machine is not kinematic, so the brake button goes back to its
		// released look and the next press engages the brake.
		handBreak.GetComponent<Image>().sprite = tempSprite;
		fullbreaked = false;

		minimapObj.GetComponent<bl_MiniMap> ().SetTarget (machines [vehicleIncrement]);

		// The new machine becomes dynamic again, reversing the freeze applied to the previous one.
		machines[vehicleIncrement].GetComponent<Rigidbody>().isKinematic = false;

		machines[vehicleIncrement].GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
		machines[vehicleIncrement].GetComponent<RCC_CarControllerV3>().canControl = true;
		machines[vehicleIncrement].GetComponent<MachineControl>().isControllable = true;
		currentMachine = machines [vehicleIncrement];
		activateDumpTrigger = false;
		activateDigTrigger = false;


		// Set on the first switch and left true after that.
		if (!inVehicle) {
			inVehicle = true;
		} else {
		}
	}
	
	/// <summary>
	/// camSwitch true means the default view is shown; each call flips between that view and an
	/// orbit view and shows orbitTouch only while orbiting.
	/// </summary>
	public void camSitch()
	{
		if (camSwitch) {

			camSwitch = false;

			if (craneLevel) {
				
				craneOrbitCam.SetActive (true);
				craneCam.SetActive (false);
				// The orbit camera follows otherParts[0] of currentMachine.
				craneOrbitCam.GetComponent<FreeLookCam>().SetTarget(currentMachine.GetComponent<MachineControl>().otherParts[0].transform);
			} else if (!craneLevel) {
				rccCam.GetComponent<RCC_Camera> ().cameraMode = RCC_Camera.CameraMode.ORBIT;
			}

			orbitTouch.SetActive (true);
		} else if (!camSwitch) {

			if (craneLevel) {
				craneCam.SetActive (true);
				craneOrbitCam.SetActive (false);
			} else if (!craneLevel) {
				rccCam.GetComponent<RCC_Camera>().cameraMode = RCC_Camera.CameraMode.TPS;
			}

			camSwitch = true;
			orbitTouch.SetActive (false);
		}

	}


	/// <summary>
	/// Marks the current machine as carrying a load: shows its otherObjects[0], plays mechParts[1]
	/// and hides the extracted object.
	/// </summary>
	public void extracttriggerActivated(GameObject extracted)
	{
		dumpedSand = true;
		machines [vehicleIncrement].GetComponent<MachineControl> ().otherObjects [0].SetActive (true);
		machines [vehicleIncrement].GetComponent<MachineControl> ().mechParts [1].Play ();
		handFul = true;
		extracted.SetActive (false);
		// Counts extractions; not read in this class.
		dumpObjectCounter++;
	}

	/// <summary>
	/// Acts only while dumpedSand is set, so a repeated trigger without a new extraction does
	/// nothing.
	/// </summary>
	public void dumptriggerActivated(){
		if (dumpedSand) {
			
			dumpedSand = false;
			machines [vehicleIncrement].GetComponent<MachineControl> ().otherObjects [0].SetActive (false);
			machines [vehicleIncrement].GetComponent<MachineControl> ().mechParts [0].Play ();
			// Each dump raises machines[0]'s otherObjects[0] by 0.15, e.g. 0.45 higher after three
			// dumps.
			machines [0].GetComponent<MachineControl> ().otherObjects [0].transform.position += new Vector3 (0f, .15f, 0f);
			machines [0].GetComponent<MachineControl> ().otherObjects [0].SetActive (true);
			handFul = false;
			GameManager.Instance.TaskComplete ();
			// Objectives is read just after TaskComplete; when it equals 1, the first
			// taskPointKill is hidden and the next finish point is revealed.
			if (GameManager.Instance.Objectives == 1) {

				taskPointKill [0].GetComponent<bl_MiniMapItem> ().HideItem ();
				taskPointKill[0].SetActive(false);
				finPointCount++;
				setFinishPoint ();


				setCoroutine ("Great Work!");
			}
		}
	}

	public void drillDestroy(bool drill)
	{
		activateDrillTrigger = drill;
		// Mirrors the drill flag onto transCycle of parts[3] on the current machine.
		machines [vehicleIncrement].GetComponent<MachineControl> ().parts [3].transCycle = drill;
	}

	public void craneDestroy()
	{
		if (craneDestroyed) {
			craneDestroyed = false;
		}
	}
	/// <summary>
	/// Toggles the hook state. On release it clears handFul, disables the hook button, sets
	/// taskPointDump and shows tempHooked again; otherwise it marks hooked and clears
	/// taskPointDump.
	/// </summary>
	public void craneHook()
	{
		if (craneHooked) {
			craneHooked = false;
			handFul = false;
			craneHookAct.interactable = false;

			taskPointDump = true;

			tempHooked.SetActive(true);
			Debug.Log ("crane hooked!");
		}
		else if (!craneHooked) {
			Debug.Log ("crane not hooked!");
			craneHooked = true;
			taskPointDump = false;
		}
	}

	public void truckDumping(){
		if (matDumped) {
		}
	}
	/// <summary>
	/// Detaching child 0 twice releases the first two children of otherObjects[2] on machines[0]:
	/// once the first is unparented, the former second child becomes child 0. Each is made
	/// non-kinematic first so physics takes over.
	/// </summary>
	public void dumpPipes(){

			Debug.Log ("in dumppipes");
			machines [0].GetComponent<MachineControl> ().otherObjects[2].transform.GetChild(0).GetComponent<Rigidbody>().isKinematic = false;
			machines [0].GetComponent<MachineControl> ().otherObjects[2].transform.GetChild(0).parent = null;
		machines [0].GetComponent<MachineControl> ().otherObjects[2].transform.GetChild(0).GetComponent<Rigidbody>().isKinematic = false;
		machines [0].GetComponent<MachineControl> ().otherObjects[2].transform.GetChild(0).parent = null;
			matDumped = false;
	}

	/// <summary>
	/// Each call advances both a shrink and a fill by one step. The load shrinks 0.0004 per axis
	/// until its x scale is no longer above 0.024, then is hidden: from 0.04 that takes 40 calls.
	/// </summary>
	public void fillDumped()
	{

		Debug.Log ("fill dumped: dumpIncre: " + dumpIncre);
		if (machines [vehicleIncrement].GetComponent<MachineControl> ().otherObjects [dumpIncre].transform.localScale.x > 0.024f) {
			machines [vehicleIncrement].GetComponent<MachineControl> ().otherObjects [dumpIncre].transform.localScale -= new Vector3 (0.0004f, 0.0004f, 0.0004f);

		} else if (machines [vehicleIncrement].GetComponent<MachineControl> ().otherObjects [dumpIncre].transform.localScale.x < 0.024f) {

			machines [vehicleIncrement].GetComponent<MachineControl> ().otherObjects [dumpIncre].SetActive (false);
		}
		// The fill target rises 0.03 per call, e.g. from y 1.0 to a height of 1.6 in 20 calls.
		if (dumpObjects [fillIncre].transform.position.y < dumpObjectheight [fillIncre]) {
			dumpObjects [fillIncre].transform.position += new Vector3 (0.0f, 0.03f, 0.0f);
		} else if (dumpObjects [fillIncre].transform.position.y >= dumpObjectheight [fillIncre]) {
			// Target height reached: hides the hooked object, reports the task and gives the
			// current machine back its driving and the rotMove of parts 0 and 1.
			tempHooked.GetComponent<bl_MiniMapItem> ().HideItem ();
			tempHooked.SetActive (false);
			matDumped = false;

			GameManager.Instance.TaskComplete ();
			currentMachine.GetComponent<RCC_CarControllerV3> ().canControl = true;
			currentMachine.GetComponent<MachineControl> ().parts [0].rotMove = true;
			currentMachine.GetComponent<MachineControl> ().parts [1].rotMove = true;
		}

	}

	/// <summary>
	/// Removes the hooked object after hiding its minimap marker. setFinishPoint and setObjPoint
	/// reveal points at the current counts, so whichever counters were advanced before this call
	/// decide what appears.
	/// </summary>
	public void taskPointTrigger()
	{
		taskPointDump = false;
		tempHooked.GetComponentInChildren<bl_MiniMapItem> ().HideItem ();
		Destroy (tempHooked);
		inTaskPoint = false;

		setFinishPoint ();
		setObjPoint ();

	}

	/// <summary>
	/// Moves the crane camera to craneCamPos[4], leaves orbit view, locks the camera switcher and
	/// enables the transformWater component.
	/// </summary>
	public void transformObject()
	{
		Debug.Log ("in transfrom water");
		craneCam.SetActive (true);
		craneOrbitCam.SetActive (false);
		craneCam.transform.position = craneCamPos [4].position;
		craneCam.transform.rotation = craneCamPos [4].rotation;

		camswitcher.interactable = false;
		water.GetComponent<transformWater>().enabled = true;
	}

	public void fullBreaking()
	{
		// Captures the current sprite before showing the pressed one so that release restores it;
		// pressing freezes the machine as kinematic, pressing again releases it.
		if (!fullbreaked) {
			tempSprite = handBreak.GetComponent<Image> ().sprite;
			fullbreaked = true;

			handBreak.GetComponent<Image> ().sprite = pressedButton;

			machines [vehicleIncrement].GetComponent<Rigidbody> ().interpolation = RigidbodyInterpolation.None;

			machines [vehicleIncrement].GetComponent<Rigidbody> ().isKinematic = true;
		} else if (fullbreaked) {
			handBreak.GetComponent<Image> ().sprite = tempSprite;

			fullbreaked = false;
			machines [vehicleIncrement].GetComponent<Rigidbody> ().isKinematic = false;
			machines [vehicleIncrement].GetComponent<Rigidbody> ().interpolation = RigidbodyInterpolation.Interpolate;
		}
	}

	public void destroyObject(GameObject obj)
	{
		Destroy (obj);
	}

	/// <summary>
	/// Hides the dialog first so the timed reveal shows it fresh; the text is set at once, but the
	/// dialog appears only after timedDialog's delay.
	/// </summary>
	public void setCoroutine(string dialogString){
		if (dialog.activeInHierarchy==true) {
			dialog.SetActive (false);
		}
	
		dialog.GetComponentInChildren<Text> ().text = dialogString;
		coroutine = timedDialog();
		StartCoroutine(coroutine);
	}

	/// <summary>
	/// Shows the dialog after 1 s with its sound, then chains timedDialogOut, so a message is
	/// visible from about 1 s to 7 s after setCoroutine.
	/// </summary>
	public IEnumerator timedDialog(){
		yield return new WaitForSeconds(1f);
		dialog.SetActive(true);
		dialog.GetComponent<AudioSource> ().Play ();
		coroutine = timedDialogOut();
		StartCoroutine(coroutine);
	}

	public IEnumerator timedDialogOut(){
		yield return new WaitForSeconds(6);
		dialog.SetActive(false);
	}

	/// <summary>
	/// Toggles the main task text; when a timed message is visible and the main text is off, the
	/// call does nothing.
	/// </summary>
	public void displayMainTask(){
		if (!isMainDialogOn && dialog.activeInHierarchy==false) {
			dialog.GetComponentInChildren<Text> ().text = mainDialog;
			isMainDialogOn = true;
			dialog.SetActive (true);

		} else if(isMainDialogOn){
			isMainDialogOn = false;
			dialog.SetActive (false);
		}
	}

	public void getFinishPoints(){
		// FindGameObjectsWithTag returns only active objects, so points hidden by an earlier call
		// are not found again. Each found point is hidden and its minimap item disabled.
		finishPoints = GameObject.FindGameObjectsWithTag ("fin");
		for (int i = 0; i < finishPoints.Length; i++) {
			finishPoints [i].GetComponent<bl_MiniMapItem> ().enabled = false;
			finishPoints [i].SetActive (false);
		}
	}

	public void getObjPoints(){
		// Gathers active objective points and hides them, so setObjPoint can reveal them by
		// ObjPointCount.
		ObjPoints = GameObject.FindGameObjectsWithTag ("taskPointObj");
		for (int i = 0; i < ObjPoints.Length; i++) {
			ObjPoints [i].SetActive (false);
		}
	}

	public void setFinishPoint(){
		// A count past the end of the array reveals nothing.
		if (finPointCount < finishPoints.Length) {
			finishPoints[finPointCount].SetActive (true);
			finishPoints [finPointCount].GetComponent<bl_MiniMapItem> ().enabled = true;
		}

		if (GameManager.Instance.CurrentLevel == 3 || GameManager.Instance.CurrentLevel == 6 || GameManager.Instance.CurrentLevel == 8) {
			// Level 3 has switchVehiclePoint 1: the first call, with finPointCount 0, only reveals
			// a point; once finPointCount is 1 the crane camera and panel are dropped and
			// machines[6] takes the RCC camera, control and minimap.
			if (switchVehiclePoint == finPointCount) {
				craneLevel = false;
				rccCam.SetActive (true);

				rccCam.GetComponent<RCC_Camera> ().SetPlayerCar (machines [6]);
				machines [6].GetComponent<RCC_CarControllerV3> ().canControl = true;
				controllerButtons.SetActive (true);
				craneCam.SetActive (false);
				minimapObj.GetComponent<bl_MiniMap> ().SetTarget (machines [6]);
				handBrakeButton.gameObject.SetActive (true);


				handBrakeButton.gameObject.SetActive (false);
				craneHookAct.gameObject.SetActive (false);

				machineControls [4].SetActive (false);
				orbitTouch.SetActive (false);
			}
		}
	}
	public void setObjPoint(){
		// A count past the end of the array reveals nothing.
		if (ObjPointCount < ObjPoints.Length) {
			ObjPoints[ObjPointCount].SetActive (true);
		}
	}
}
