/*
 * Builds a level's whole scene in code and returns the singletonShare that ties it together: it
 * clears the previous scene, makes the game manager with the level and objective count, then
 * creates the eight machines with their slider panels, the buttons, the cameras, the task points,
 * the level items and the water. Parallel arrays on the share link each machine to its panel.
 * Machines, panels, cameras and level items start switched off, and no Start or Update runs until
 * PlayerLoop.Play is called.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

/// <summary>
/// Builds the level scene that the engine would load: the machines, the UI, the cameras, the task
/// points and singletonShare with all of them set, as the scene's inspector would. This is the only
/// place the scene is built; the example and the tests both use it.
/// </summary>
public static class LevelScene {

	/// <summary>The machines in the order the levels use them.</summary>
	public static readonly string[] machineNames = { "truck", "excavator", "crane", "paver", "crane 2", "crane 3", "flatbed truck", "helicopter" };

	public static singletonShare Build (int level, int objectives) {
		// This must come first: it destroys every object still in the scene, those of an earlier
		// Build too, and sets time back to 0. Without it, FindObjectOfType and tag searches could
		// still find the old share and machines.
		PlayerLoop.NewScene ();
		GameManager manager = new GameObject ("game manager").AddComponent<GameManager> ();
		manager.CurrentLevel = level;
		manager.Objectives = objectives;

		singletonShare share = new GameObject ("singletonShare").AddComponent<singletonShare> ();
		share.machines = new GameObject[machineNames.Length];
		share.machineControls = new GameObject[machineNames.Length];
		// Index m ties share.machines[m] to share.machineControls[m], the panel that holds that
		// machine's sliders.
		for (int m = 0; m < machineNames.Length; m++) {
			GameObject machine = new GameObject (machineNames[m]);
			GameObject panel = new GameObject (machineNames[m] + " controls");
			machine.AddComponent<Rigidbody> ();
			machine.AddComponent<RCC_CarControllerV3> ();
			MachineControl control = machine.AddComponent<MachineControl> ();
			// Each machine gets four parts. Parts 0 to 2 rotate by (1, 0, 0) on axis 0, and only
			// part 1 checks its rotation. Part 3 slides by (0, .05, 0) on axis 1, up to maxTrans
			// 1.
			control.parts = new PartControl[4];
			for (int p = 0; p < control.parts.Length; p++) {
				PartControl part = Child (machine, "part " + p).AddComponent<PartControl> ();
				part.control = Child (panel, "slider " + p).AddComponent<Slider> ();
				part.control.value = .5f;
				part.move = true;
				part.rotMove = p < 3;
				part.transMove = p == 3;
				part.checkRot = p == 1;
				part.axis = p == 3 ? 1 : 0;
				part.localEuler = p < 3 ? new Vector3 (1f, 0f, 0f) : new Vector3 (0f, .05f, 0f);
				part.maxAngle = 45f;
				part.minAngle = -45f;
				part.maxTrans = 1f;
				part.sliderUpMin = 20f;
				part.sliderUpMax = 45f;
				// The up and down slider ranges lie on either side of 0 in the 0 to 360 readback
				// of localEulerAngles. An angle of -30, inside minAngle -45, reads 330 and falls
				// in 315 to 340, while 30 falls in 20 to 45.
				part.sliderDownMin = 315f;
				part.sliderDownMax = 340f;
				control.parts[p] = part;
			}
			// The index order is fixed: 0 and 1 are the loads, switched off here, and 2 holds two
			// pipes with kinematic rigidbodies.
			control.otherObjects = new[] { Child (machine, "load"), Child (machine, "extra load"), Child (machine, "pipes") };
			control.otherObjects[0].SetActive (false);
			control.otherObjects[1].SetActive (false);
			Child (control.otherObjects[2], "pipe 0").AddComponent<Rigidbody> ().isKinematic = true;
			Child (control.otherObjects[2], "pipe 1").AddComponent<Rigidbody> ().isKinematic = true;
			control.otherParts = new[] { Child (machine, "hook") };
			control.mechParts = new[] { Child (machine, "dump dust").AddComponent<ParticleSystem> (), Child (machine, "dig dust").AddComponent<ParticleSystem> () };
			// The machine stays active while it is built, so MachineControl's Awake already ran at
			// AddComponent, before parts and otherObjects were set. Only now are the machine and
			// its panel switched off.
			machine.SetActive (false);
			panel.SetActive (false);
			share.machines[m] = machine;
			share.machineControls[m] = panel;
		}

		share.controllerButtons = Hidden ("controller buttons");
		share.orbitTouch = new GameObject ("orbit touch");
		share.dialog = new GameObject ("dialog");
		share.dialog.AddComponent<AudioSource> ();
		Child (share.dialog, "dialog text").AddComponent<Text> ();
		share.craneHookAct = new GameObject ("hook button").AddComponent<Button> ();
		share.handBrakeButton = new GameObject ("hand brake button").AddComponent<Button> ();
		share.camswitcher = new GameObject ("camera button").AddComponent<Button> ();
		share.machineswitcher = new GameObject ("machine button").AddComponent<Button> ();
		// The hand brake button and handBreak are the same object; its Image shows the plain
		// sprite, and pressedButton is a separate sprite.
		share.handBreak = share.handBrakeButton.gameObject;
		share.handBreak.AddComponent<Image> ().sprite = new Sprite { name = "hand brake" };
		share.pressedButton = new Sprite { name = "hand brake pressed" };

		share.rccCam = Hidden ("car camera");
		share.rccCam.AddComponent<RCC_Camera> ();
		share.heliCam = Hidden ("helicopter camera");
		share.craneCam = Hidden ("crane camera");
		share.craneOrbitCam = Hidden ("crane orbit camera");
		share.craneOrbitCam.AddComponent<FreeLookCam> ();
		share.craneCamPos = new Transform[5];
		// The five positions run along x in steps of 10 at height 20; for i = 3 the position is
		// (30, 20, -10).
		for (int i = 0; i < share.craneCamPos.Length; i++) {
			share.craneCamPos[i] = new GameObject ("crane camera position " + i).transform;
			share.craneCamPos[i].position = new Vector3 (10f * i, 20f, -10f);
		}
		share.minimapObj = new GameObject ("minimap");
		share.minimapObj.AddComponent<bl_MiniMap> ();

		// Three finish points tagged "fin" and three objective points tagged "taskPointObj", the
		// latter with a BoxCollider. All stay active, so FindGameObjectsWithTag finds them.
		for (int i = 0; i < 3; i++) {
			Point ("finish point " + i, "fin");
			Point ("objective point " + i, "taskPointObj").AddComponent<BoxCollider> ();
		}
		share.taskPointKill = new[] { Point ("dig site", "Untagged") };
		share.dumpObjects = new[] { new GameObject ("dump pile") };
		// This array matches dumpObjects by index: one pile, height .3.
		share.dumpObjectheight = new[] { .3f };
		share.levelItems = new ItemVarStruct[5];
		for (int i = 0; i < share.levelItems.Length; i++) {
			// levelItems is an array of structs, so each element can be written in place; with a
			// List this assignment would not compile.
			share.levelItems[i].item = Hidden ("level item " + i);
		}
		share.paverPos = new GameObject ("paver start").transform;
		share.paverPos.position = new Vector3 (50f, 0f, 0f);
		share.water = new GameObject ("water");
		// The water component starts disabled, with its depth and downward step of .25 already
		// set.
		transformWater drain = share.water.AddComponent<transformWater> ();
		drain.depth = -1f;
		drain.transformer = new Vector3 (0f, -.25f, 0f);
		drain.enabled = false;
		share.noObstacle = true;
		return share;
	}

	/// <summary>
	/// The new object gets a parent, and SetParent keeps its world position.
	/// </summary>
	static GameObject Child (GameObject parent, string name) {
		GameObject child = new GameObject (name);
		child.transform.SetParent (parent.transform);
		return child;
	}

	/// <summary>
	/// The object is switched off before any component is added, so behaviours added to it later,
	/// such as RCC_Camera and FreeLookCam, are not woken until it is turned on.
	/// </summary>
	static GameObject Hidden (string name) {
		GameObject go = new GameObject (name);
		go.SetActive (false);
		return go;
	}

	/// <summary>
	/// The tag is set before the minimap item is added, and every point gets one.
	/// </summary>
	static GameObject Point (string name, string tag) {
		GameObject point = new GameObject (name);
		point.tag = tag;
		point.AddComponent<bl_MiniMapItem> ();
		return point;
	}
}
