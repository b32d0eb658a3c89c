/*
 * Drives each kind of task by sending the trigger and collision messages the engine would send,
 * then checks the objective count, the shared state in singletonShare, and what the machines,
 * points and minimap icons show afterwards. Each test starts a level with Scenes.Start, often
 * giving its objective count. It then raises the dig or dump flags that the machine parts would
 * set before the contact is sent. Several tests repeat a contact to check that a finished task is
 * not counted again.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTaskTests {

	/// <summary>
	/// The game manager singleton holds the remaining objective count and the loss state that these
	/// tests read.
	/// </summary>
	static GameManager Level { get { return GameManager.Instance; } }

	/// <summary>Makes a finish point of the scene a task point, as the level's inspector would.</summary>
	static TaskPointCheck TaskPoint (GameObject point) {
		point.AddComponent<AudioSource> ();
		point.AddComponent<MeshRenderer> ();
		point.AddComponent<BoxCollider> ();
		TaskPointCheck check = point.AddComponent<TaskPointCheck> ();
		check.pipePos = new GameObject ("place " + point.name).transform;
		check.pipePos.position = new Vector3 (30f, 1f, 0f);
		return check;
	}

	static toolTrigger Piece (string name, toolTrigger.vehicleTrigger type) {
		toolTrigger piece = new GameObject (name).AddComponent<toolTrigger> ();
		piece.triggerType = type;
		return piece;
	}

	[Fact]
	public void DiggingFillsTheBucketAndDumpingIntoTheTruckCountsOnce () {
		// Level 1 with two objectives, switched to machine 1 so that it digs and machine 0 serves
		// as the truck.
		singletonShare share = Scenes.Start (1, 2);
		share.enterVehicle ();
		MachineControl excavator = Scenes.Machine<MachineControl> (share, 1);
		MachineControl truck = Scenes.Machine<MachineControl> (share, 0);
		GameObject sand = Piece ("sand", toolTrigger.vehicleTrigger.Dig).gameObject;
		Collider bucket = Scenes.Tagged ("bucket", "handCol");
		share.machines[0].AddComponent<dumpMaterial> ();

		// The dig flag is raised first, as the arm does inside its dig window.
		share.activateDigTrigger = true;
		sand.SendMessage ("OnTriggerStay", bucket);
		Assert.False (sand.activeSelf);
		Assert.True (excavator.otherObjects[0].activeSelf && excavator.mechParts[1].isPlaying && share.handFul);

		share.activateDumpTrigger = true;
		share.machines[0].SendMessage ("OnTriggerStay", bucket);
		Assert.False (excavator.otherObjects[0].activeSelf);
		Assert.True (excavator.mechParts[0].isPlaying && truck.otherObjects[0].activeSelf);
		Assert.Equal (.15f, truck.otherObjects[0].transform.position.y);
		// One dump takes the count from 2 to 1, turns off the first task point and shows the next
		// finish point, and the praise dialog follows a second later.
		Assert.Equal (1, Level.Objectives);
		Assert.False (share.taskPointKill[0].activeSelf);
		Assert.True (share.finishPoints[1].activeSelf);
		PlayerLoop.Play (1f);
		Assert.Equal ("Great Work!", share.dialog.GetComponentInChildren<Text> ().text);

		// A repeated dump contact changes neither the count nor the height of the truck's load.
		share.machines[0].SendMessage ("OnTriggerStay", bucket);
		Assert.Equal (1, Level.Objectives);
		Assert.Equal (.15f, truck.otherObjects[0].transform.position.y);
	}

	[Fact]
	public void UnloadingHoldsTheTruckUntilThePileIsUpThenCountsOnce () {
		// Level 2 with two objectives; the trolley collider is tagged truckDump, as a truck's bed
		// would be.
		singletonShare share = Scenes.Start (2, 2);
		MachineControl truck = Scenes.Machine<MachineControl> (share, 0);
		GameObject site = new GameObject ("dump site");
		site.AddComponent<bl_MiniMapItem> ();
		site.AddComponent<TaskPointCheck> ();
		Collider trolley = Scenes.Tagged ("trolley", "truckDump");

		share.activateDumpTrigger = true;
		// The first contact holds the truck: driving and both bed parts stop, its load shrinks,
		// and the dump pile is placed at height .03.
		site.SendMessage ("OnTriggerStay", trolley);
		Assert.False (Scenes.Machine<RCC_CarControllerV3> (share, 0).canControl);
		Assert.False (truck.parts[0].rotMove || truck.parts[1].rotMove);
		Assert.True (truck.otherObjects[0].transform.localScale.x < 1f);
		Assert.Equal (.03f, share.dumpObjects[0].transform.position.y);
		// Twenty more contacts raise the pile to its target height in dumpObjectheight. Only then
		// is the site hidden with its icon, the count taken from 2 to 1, and the truck given back.
		for (int frame = 0; frame < 20; frame++) {
			site.SendMessage ("OnTriggerStay", trolley);
		}
		Assert.True (share.dumpObjects[0].transform.position.y >= share.dumpObjectheight[0]);
		Assert.False (site.activeSelf);
		Assert.True (site.GetComponent<bl_MiniMapItem> ().iconHidden);
		Assert.Equal (1, Level.Objectives);
		Assert.True (Scenes.Machine<RCC_CarControllerV3> (share, 0).canControl);
		Assert.True (truck.parts[0].rotMove && truck.parts[1].rotMove);
	}

	[Fact]
	public void CheckpointHoldsTheTruckAndTheDumpFlagDropsThePipes () {
		singletonShare share = Scenes.Start (6);
		GameObject point = new GameObject ("checkpoint");
		point.AddComponent<AudioSource> ();
		point.AddComponent<bl_MiniMapItem> ();
		point.AddComponent<taskPointSimple> ();
		share.machines[6].tag = "Truck";
		// A Truck-tagged machine entering the checkpoint is held kinematic and the point's sound
		// plays, and the count drops from 3 to 2.
		point.SendMessage ("OnTriggerEnter", share.machines[6].AddComponent<BoxCollider> ());
		Assert.True (Scenes.Machine<Rigidbody> (share, 6).isKinematic);
		Assert.True (point.GetComponent<AudioSource> ().isPlaying);
		Assert.Equal (2, Level.Objectives);

		Transform pipes = Scenes.Machine<MachineControl> (share, 0).otherObjects[2].transform;
		// The two pipe references are kept because the dump takes the pipes out from under their
		// parent.
		Transform[] pipe = { pipes.GetChild (0), pipes.GetChild (1) };
		Collider trolley = Scenes.Tagged ("trolley", "truckDump");
		// The finish point is turned off here so that its return after the dump can be seen.
		share.finishPoints[0].SetActive (false);
		// Without the dump flag, the trolley contact leaves the point in place.
		point.SendMessage ("OnTriggerStay", trolley);
		Assert.True (point.activeSelf);
		share.activateDumpTrigger = true;
		point.SendMessage ("OnTriggerStay", trolley);
		Assert.Equal (0, pipes.childCount);
		Assert.True (pipe[0].parent == null && pipe[1].parent == null);
		Assert.False (pipe[0].GetComponent<Rigidbody> ().isKinematic || pipe[1].GetComponent<Rigidbody> ().isKinematic);
		Assert.False (point.activeSelf || share.dumpedSand);
		Assert.True (point.GetComponent<bl_MiniMapItem> ().iconHidden);
		Assert.True (share.finishPoints[0].activeSelf);
	}

	[Fact]
	public void CraneHooksALoadAndPlacesItAtTheTaskPointThenHandsOverToTheFlatbed () {
		singletonShare share = Scenes.Start (3);
		GameObject load = share.ObjPoints[0];
		toolTrigger zone = Piece ("hook zone", toolTrigger.vehicleTrigger.HookCrane);
		zone.gameObject.AddComponent<bl_MiniMapItem> ();
		zone.craneObject = load;
		zone.heightPercnt = .5f;
		// Machine 4's first extra part serves as the hook.
		GameObject hook = Scenes.Machine<MachineControl> (share, 4).otherParts[0];
		hook.tag = "craneHook";
		// With the hook at height 10 and heightPercnt .5, the hooked load is expected at height 5
		// below it.
		hook.transform.position = new Vector3 (2f, 10f, 0f);
		Collider hookCollider = hook.AddComponent<BoxCollider> ();

		// A stay in the zone enables the hook button and leaving disables it. The load is taken on
		// the first stay after craneHook is pressed.
		zone.gameObject.SendMessage ("OnTriggerStay", hookCollider);
		Assert.True (share.craneHookAct.interactable);
		zone.gameObject.SendMessage ("OnTriggerExit", hookCollider);
		Assert.False (share.craneHookAct.interactable);
		zone.gameObject.SendMessage ("OnTriggerStay", hookCollider);
		share.craneHook ();
		zone.gameObject.SendMessage ("OnTriggerStay", hookCollider);
		Assert.Same (hook.transform, load.transform.parent);
		Assert.Equal (new Vector3 (2f, 5f, 0f), load.transform.position);
		Assert.False (zone.gameObject.activeSelf || share.craneHookAct.interactable);
		Assert.True (zone.GetComponent<bl_MiniMapItem> ().iconHidden);

		// The first finish point becomes a task point. A stay with the load on it enables the
		// button again, and pressing it sets the load at pipePos.
		TaskPointCheck point = TaskPoint (share.finishPoints[0]);
		Collider loadCollider = load.GetComponent<BoxCollider> ();
		point.gameObject.SendMessage ("OnTriggerStay", loadCollider);
		Assert.True (share.craneHookAct.interactable);
		share.craneHook ();
		point.gameObject.SendMessage ("OnTriggerStay", loadCollider);
		Assert.Same (point.pipePos, load.transform.parent);
		Assert.Equal (point.pipePos.position, load.transform.position);
		// Placing the load counts 3 to 2, destroys the hook zone, and shows the next finish point
		// and load. A further stay counts nothing.
		Assert.Equal (2, Level.Objectives);
		Assert.True (zone == null);
		Assert.True (share.finishPoints[1].activeSelf && share.ObjPoints[1].activeSelf);
		point.gameObject.SendMessage ("OnTriggerStay", loadCollider);
		Assert.Equal (2, Level.Objectives);

		// Control then passes to machine 6: the follow camera and its controller switch over, and
		// the crane camera and crane controls turn off.
		Assert.Same (share.machines[6], share.rccCam.GetComponent<RCC_Camera> ().playerCar);
		Assert.True (Scenes.Machine<RCC_CarControllerV3> (share, 6).canControl);
		Assert.False (share.craneCam.activeSelf || share.machineControls[4].activeSelf);
	}

	[Fact]
	public void LastSlabOnLevelSevenLowersTheWaterWhichCountsOnce () {
		singletonShare share = Scenes.Start (7, 1);
		share.tempHooked = new GameObject ("hook zone");
		share.tempHooked.AddComponent<bl_MiniMapItem> ();
		// tempHooked and taskPointDump are set directly before the slab touches the task point.
		share.taskPointDump = true;
		TaskPoint (share.finishPoints[0]).gameObject.SendMessage ("OnTriggerStay", share.ObjPoints[0].GetComponent<BoxCollider> ());
		// The contact does not change the count at once. It moves the crane camera to its fifth
		// position and disables the camera switch.
		Assert.Equal (1, Level.Objectives);
		Assert.Equal (share.craneCamPos[4].position, share.craneCam.transform.position);
		Assert.False (share.camswitcher.interactable);
		// A second later the water has sunk to its depth and the count reaches 0; a further second
		// leaves it at 0.
		PlayerLoop.Play (1f);
		Assert.Equal (share.water.GetComponent<transformWater> ().depth, share.water.transform.position.y);
		Assert.Equal (0, Level.Objectives);
		PlayerLoop.Play (1f);
		Assert.Equal (0, Level.Objectives);
	}

	[Fact]
	public void ChainGrowsToItsLimitStopsOnATaskObjectAndRestsWhenReleased () {
		singletonShare share = Scenes.Start (4);
		GameObject grab = new GameObject ("grab");
		grab.AddComponent<collisionTrigger> ();
		chainextend chain = new GameObject ("chain").AddComponent<chainextend> ();
		chain.grabObj = grab;
		// The chain starts at y scale .01 and is driven by a slider added to its handle.
		chain.transform.localScale = new Vector3 (1f, .01f, 1f);
		chainExtendSlider handle = new GameObject ("chain slider").AddComponent<chainExtendSlider> ();
		handle.chain = chain.gameObject;
		chain.extend = handle.gameObject.AddComponent<Slider> ();

		handle.SetTrigger ();
		chain.extend.value = 1f;
		// Ten frames at full slider grow the scale from .01 to .06, that is .005 a frame.
		Scenes.Frames (10);
		Assert.Equal (.06, chain.transform.localScale.y, 1e-4);
		Assert.Equal (-6.59, grab.transform.position.y, 1e-3);
		Collider pillar = share.ObjPoints[0].GetComponent<BoxCollider> ();
		// While the grab touches a task object, the chain holds at .06.
		grab.SendMessage ("OnTriggerEnter", pillar);
		Scenes.Frames (5);
		Assert.Equal (.06, chain.transform.localScale.y, 1e-4);
		grab.SendMessage ("OnTriggerExit", pillar);
		// Once released, 100 frames at .005 a frame would reach .56, but the scale stops at its
		// limit of .36.
		Scenes.Frames (100);
		Assert.Equal (.36, chain.transform.localScale.y, 1e-4);
		chain.extend.value = 0f;
		// With the slider at 0 the chain shrinks at the same rate: ten frames take it from .36 to
		// .31.
		Scenes.Frames (10);
		Assert.Equal (.31, chain.transform.localScale.y, 1e-4);
		handle.ResetSlider ();
		Assert.Equal (.5f, chain.extend.value);
		Assert.False (chain.move);

		share = Scenes.Start (11);
		grab = new GameObject ("grab");
		grab.AddComponent<collisionTrigger> ();
		// On level 11, a grab touching a slab tagged taskPointObj sets noObstacle.
		grab.SendMessage ("OnTriggerEnter", Scenes.Tagged ("slab", "taskPointObj"));
		Assert.True (share.noObstacle);
	}

	[Fact]
	public void ClawPicksUpDropsIntoTheTruckAndPlacesAtTheTaskPoint () {
		singletonShare share = Scenes.Start (3, 4);
		toolTrigger piece = Piece ("broken piece", toolTrigger.vehicleTrigger.Claw);
		piece.gameObject.AddComponent<Rigidbody> ();
		Collider claw = Scenes.Tagged ("claw", "claw");
		GameObject trolley = new GameObject ("trolley");
		trolley.AddComponent<dumpMaterial> ();

		// The dump flag is raised before the pick-up and the dig flag before the drop.
		share.activateDumpTrigger = true;
		piece.gameObject.SendMessage ("OnTriggerStay", claw);
		Assert.Same (claw.transform, piece.transform.parent);
		Assert.Null (piece.GetComponent<Rigidbody> ());
		Assert.True (share.handFul);

		share.activateDigTrigger = true;
		// Letting go over the trolley unparents the piece, gives it a rigidbody again with mass 40
		// and angular drag 10, and counts 4 to 2.
		trolley.SendMessage ("OnTriggerStay", claw);
		Assert.Null (piece.transform.parent);
		Assert.Equal (40f, piece.GetComponent<Rigidbody> ().mass);
		Assert.Equal (10f, piece.GetComponent<Rigidbody> ().angularDrag);
		Assert.Equal (2, Level.Objectives);
		Assert.False (share.handFul);

		// Picked up again, the piece is placed at the task point. The count goes from 2 to 1 and
		// finPointCount to 1.
		piece.gameObject.SendMessage ("OnTriggerStay", claw);
		TaskPointCheck point = TaskPoint (share.finishPoints[0]);
		point.gameObject.SendMessage ("OnTriggerStay", claw);
		Assert.Same (point.transform, piece.transform.parent);
		Assert.Equal (point.pipePos.position, piece.transform.position);
		Assert.False (piece.enabled || share.handFul || point.GetComponent<MeshRenderer> ().enabled);
		Assert.True (point.GetComponent<AudioSource> ().isPlaying);
		Assert.Equal (1, Level.Objectives);
		Assert.Equal (1, share.finPointCount);

		// A claw holding two pieces lets go of both in the trolley, then places both at a task point.
		toolTrigger second = Piece ("second piece", toolTrigger.vehicleTrigger.Claw);
		piece.transform.parent = claw.transform;
		second.transform.parent = claw.transform;
		// Releasing two pieces together empties the claw and takes the count from 1 to -3.
		trolley.SendMessage ("OnTriggerStay", claw);
		Assert.Equal (0, claw.transform.childCount);
		Assert.Equal (-3, Level.Objectives);
		piece.transform.parent = claw.transform;
		second.transform.parent = claw.transform;
		point = TaskPoint (share.finishPoints[1]);
		// Placing both pieces at a second task point parents them to it and raises finPointCount
		// from 1 to 3, one for each piece.
		point.gameObject.SendMessage ("OnTriggerStay", claw);
		Assert.Equal (2, point.transform.childCount);
		Assert.Equal (3, share.finPointCount);
	}

	[Fact]
	public void BulldozerBladeRemovesThePieceAndCountsTheTask () {
		Scenes.Start (5);
		toolTrigger piece = Piece ("rubble", toolTrigger.vehicleTrigger.Bulldozer);
		Collider blade = Scenes.Tagged ("blade", "bull");
		GameObject dust = new GameObject ("dust");
		dust.transform.SetParent (blade.transform);
		dust.AddComponent<ParticleSystem> ();
		// Hitting the blade plays the dust under it, destroys the rubble and counts 3 to 2.
		piece.gameObject.SendMessage ("OnCollisionEnter", new Collision (blade));
		Assert.True (dust.GetComponent<ParticleSystem> ().isPlaying);
		Assert.True (piece == null);
		Assert.Equal (2, Level.Objectives);
	}

	/// <summary>Passes a machine over strips, each left twice, and answers the last strip.</summary>
	static toolTrigger Strips (int count, toolTrigger.vehicleTrigger type, bool triggerNo, Collider slide, GameObject craneObject) {
		toolTrigger strip = null;
		for (int i = 0; i < count; i++) {
			strip = Piece ("strip", type);
			strip.triggerNo = triggerNo;
			strip.craneObject = craneObject;
			strip.gameObject.AddComponent<MeshCollider> ();
			// Roller strips start with their renderer off, so a roller pass that turns it on can
			// be seen.
			strip.gameObject.AddComponent<MeshRenderer> ().enabled = type != toolTrigger.vehicleTrigger.RoadRoller;
			// Two exits per strip let the tests check that each strip is counted once.
			strip.gameObject.SendMessage ("OnTriggerExit", slide);
			strip.gameObject.SendMessage ("OnTriggerExit", slide);
		}
		return strip;
	}

	[Fact]
	public void RoadStripsCountOnceAndTheLastOneHidesTheCraneObject () {
		// Level 10 with 100 objectives, so each counted strip takes one off.
		singletonShare share = Scenes.Start (10, 100);
		Collider paver = Scenes.Tagged ("paver", "RMakerSlide");
		Collider roller = Scenes.Tagged ("roller", "RollerSlide");
		GameObject craneObject = new GameObject ("crane object");
		craneObject.AddComponent<bl_MiniMapItem> ();

		// 25 paver strips count 100 down to 75 and hide each strip's renderer and collider, while
		// the crane object still shows.
		toolTrigger strip = Strips (25, toolTrigger.vehicleTrigger.RMaker, false, paver, craneObject);
		Assert.Equal (75, Level.Objectives);
		Assert.False (strip.GetComponent<MeshRenderer> ().enabled || strip.GetComponent<MeshCollider> ().enabled);
		Assert.True (craneObject.activeSelf);
		// The 26th paver strip hides the crane object and its icon.
		Strips (1, toolTrigger.vehicleTrigger.RMaker, false, paver, craneObject);
		Assert.False (craneObject.activeSelf);
		Assert.True (craneObject.GetComponent<bl_MiniMapItem> ().iconHidden);

		GameObject firstPass = new GameObject ("first pass"), secondPass = new GameObject ("second pass");
		firstPass.AddComponent<bl_MiniMapItem> ();
		secondPass.AddComponent<bl_MiniMapItem> ();
		// Roller strips with triggerNo set turn their renderer on. After 28 of them the first pass
		// object still shows, and the 29th hides it.
		strip = Strips (28, toolTrigger.vehicleTrigger.RoadRoller, true, roller, firstPass);
		Assert.True (strip.GetComponent<MeshRenderer> ().enabled);
		Assert.True (firstPass.activeSelf);
		Strips (1, toolTrigger.vehicleTrigger.RoadRoller, true, roller, firstPass);
		// 29 roller strips without triggerNo finish the second pass, so 26 paver and 58 roller
		// strips leave 100 - 26 - 58 = 16.
		Strips (29, toolTrigger.vehicleTrigger.RoadRoller, false, roller, secondPass);
		Assert.False (firstPass.activeSelf || secondPass.activeSelf);
		Assert.Equal (100 - 26 - 58, Level.Objectives);

		// A drill strip hides its renderer but counts nothing.
		strip = Strips (1, toolTrigger.vehicleTrigger.Drill, false, paver, null);
		Assert.False (strip.GetComponent<MeshRenderer> ().enabled);
		Assert.Equal (100 - 26 - 58, Level.Objectives);
	}

	[Fact]
	public void FallsIntoTheDitchOrTheWaterLoseTheLevel () {
		Scenes.Start (1);
		GameObject ditch = new GameObject ("ditch");
		ditch.AddComponent<ditchFall> ();
		// A Truck-tagged collider in the ditch does not lose the level; a Vehicle-tagged one loses
		// it with lossReason 1.
		ditch.SendMessage ("OnTriggerEnter", Scenes.Tagged ("truck", "Truck"));
		Assert.False (Level.levelLost);
		ditch.SendMessage ("OnTriggerEnter", Scenes.Tagged ("car", "Vehicle"));
		Assert.True (Level.levelLost);
		Assert.Equal (1, Level.lossReason);

		Scenes.Start (2);
		GameObject water = new GameObject ("canal");
		water.AddComponent<waterDestroy> ();
		// In the canal an untagged body is ignored and a playCar-tagged one loses the level.
		water.SendMessage ("OnTriggerEnter", Scenes.Tagged ("rock", "Untagged"));
		Assert.False (Level.levelLost);
		water.SendMessage ("OnTriggerEnter", Scenes.Tagged ("car", "playCar"));
		Assert.True (Level.levelLost);
		Assert.Equal (1, Level.lossReason);
	}
}
