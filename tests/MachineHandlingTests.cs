/*
 * Moves the machines' parts through their sliders over simulated frames and checks the resulting
 * angles, positions and shared dig, dump and drill flags. It then checks the share's buttons for
 * switching machine, switching camera, the hand brake and the task dialog. Each test starts level
 * 1 or 3 and steps whole frames, so every value is checked at a known frame count.
 */
using UnityEngine;
using Xunit;

public class MachineHandlingTests {

	static PartControl Part (singletonShare share, int machine, int part) {
		return Scenes.Machine<MachineControl> (share, machine).parts[part];
	}

	[Fact]
	public void SliderTurnsAPartUpToMaxAngleBackDownToMinAngleAndRestsAtTheMiddle () {
		singletonShare share = Scenes.Start (1);
		PartControl boom = Part (share, 0, 0);
		// At full slider the boom turns 1° a frame, reaching 10° after ten frames, and is then
		// held at 45°.
		boom.control.value = 1f;
		Scenes.Frames (10);
		Assert.Equal (10f, boom.transform.localEulerAngles.x);
		Scenes.Frames (60);
		Assert.Equal (45f, boom.transform.localEulerAngles.x);
		// A centred slider holds the part where it is.
		boom.control.value = .5f;
		Scenes.Frames (5);
		Assert.Equal (45f, boom.transform.localEulerAngles.x);
		// At 0 the boom goes down to -45°, which localEulerAngles reports as 315°.
		boom.control.value = 0f;
		Scenes.Frames (120);
		Assert.Equal (315f, boom.transform.localEulerAngles.x);

		// The part of machine 1, which is not the current machine, stays at 0°.
		PartControl idle = Part (share, 1, 0);
		idle.control.value = 1f;
		Scenes.Frames (5);
		Assert.Equal (0f, idle.transform.localEulerAngles.x);
	}

	[Fact]
	public void PartBelowZeroDegreesStillRisesAndStopsAtItsLowerLimit () {
		singletonShare share = Scenes.Start (1);
		PartControl boom = Part (share, 0, 0);
		boom.control.value = 0f;
		Scenes.Frames (10);
		// Ten frames down give -10°, read as 350°. Fifteen frames up then reach 5°, so climbing
		// through the wrap from 350° to 0° is not cut off.
		Assert.Equal (350f, boom.transform.localEulerAngles.x);
		boom.control.value = 1f;
		Scenes.Frames (15);
		Assert.Equal (5f, boom.transform.localEulerAngles.x);
	}

	[Fact]
	public void TranslatingPartMovesAlongItsAxisBetweenItsLimits () {
		singletonShare share = Scenes.Start (1);
		PartControl arm = Part (share, 0, 3);
		arm.control.value = 1f;
		Scenes.Frames (40);
		// The arm slides along local y to about 1 in 40 frames and back to about 0, within .051.
		Assert.Equal (1.0, arm.transform.localPosition.y, .051);
		arm.control.value = 0f;
		Scenes.Frames (40);
		Assert.Equal (0.0, arm.transform.localPosition.y, .051);
	}

	[Fact]
	public void DigAndDumpFlagsFollowTheirAngleWindows () {
		singletonShare share = Scenes.Start (1);
		PartControl arm = Part (share, 0, 1);
		arm.control.value = 1f;
		// The dig flag rises on the twentieth frame of lifting arm part 1.
		Scenes.Frames (19);
		Assert.False (share.activateDigTrigger);
		Scenes.Frames (1);
		Assert.True (share.activateDigTrigger);
		arm.control.value = 0f;
		// After 39 frames down the arm is at 341°; the fortieth frame raises the dump flag, and
		// the dig flag stays up.
		Scenes.Frames (39);
		Assert.Equal (341f, arm.transform.localEulerAngles.x);
		Assert.False (share.activateDumpTrigger);
		Scenes.Frames (1);
		Assert.True (share.activateDumpTrigger);
		Assert.True (share.activateDigTrigger);
		// One frame of lifting again drops the dig flag, and triggerAngle keeps 341°.
		arm.control.value = 1f;
		Scenes.Frames (1);
		Assert.False (share.activateDigTrigger);
		Assert.Equal (341f, arm.triggerAngle.x);
	}

	[Fact]
	public void DrillMakesPartThreeCycleAndStoppingItClearsTheFlags () {
		singletonShare share = Scenes.Start (1);
		PartControl drill = Part (share, 0, 3);
		drill.move = false;
		// With the part's move flag off, drillDestroy(true) raises the drill flag, and the part's
		// y follows sin(time × maxTrans).
		share.drillDestroy (true);
		Assert.True (share.activateDrillTrigger);
		Scenes.Frames (7);
		Assert.Equal (Mathf.Sin (Time.time * drill.maxTrans), drill.transform.localPosition.y);
		// Turning the drill off clears the drill, dig and dump flags on the next frame, even
		// though the last two were just set.
		share.drillDestroy (false);
		share.activateDigTrigger = true;
		share.activateDumpTrigger = true;
		Scenes.Frames (1);
		Assert.False (share.activateDrillTrigger || share.activateDigTrigger || share.activateDumpTrigger);
	}

	[Fact]
	public void SwitchingMachineFreezesTheOneLeftAndWrapsRoundTheLevelsList () {
		singletonShare share = Scenes.Start (1);
		share.activateDigTrigger = true;
		share.activateDumpTrigger = true;
		share.camSitch ();
		// Switching machines freezes machine 0 and hides its controls. It gives machine 1 control,
		// physics and controls, points the camera and minimap at it, returns the camera from orbit
		// to TPS and clears both flags.
		share.enterVehicle ();
		Assert.True (Scenes.Machine<Rigidbody> (share, 0).isKinematic);
		Assert.False (Scenes.Machine<RCC_CarControllerV3> (share, 0).canControl);
		Assert.False (Scenes.Machine<MachineControl> (share, 0).isControllable);
		Assert.False (share.machineControls[0].activeSelf);
		Assert.Same (share.machines[1], share.currentMachine);
		Assert.True (Scenes.Machine<RCC_CarControllerV3> (share, 1).canControl);
		Assert.True (Scenes.Machine<MachineControl> (share, 1).isControllable);
		Assert.False (Scenes.Machine<Rigidbody> (share, 1).isKinematic);
		Assert.True (share.machineControls[1].activeSelf);
		RCC_Camera cam = share.rccCam.GetComponent<RCC_Camera> ();
		Assert.Same (share.machines[1], cam.playerCar);
		Assert.Equal (RCC_Camera.CameraMode.TPS, cam.cameraMode);
		Assert.False (share.orbitTouch.activeSelf);
		Assert.Same (share.machines[1], share.minimapObj.GetComponent<bl_MiniMap> ().target);
		Assert.False (share.activateDigTrigger || share.activateDumpTrigger);
		// Level 1 has two active machines, so another switch wraps back to machine 0.
		share.enterVehicle ();
		Assert.Same (share.machines[0], share.currentMachine);

		share = Scenes.Start (3);
		share.enterVehicle ();
		Assert.Same (share.machines[6], share.currentMachine);
		Assert.False (share.handBrakeButton.gameObject.activeSelf);
		share.enterVehicle ();
		Assert.Same (share.machines[4], share.currentMachine);
		Assert.True (share.handBrakeButton.gameObject.activeSelf);
	}

	[Fact]
	public void CameraToggleSwapsCraneCamerasOrTheCarCameraMode () {
		singletonShare share = Scenes.Start (3);
		// On the crane level the toggle swaps the crane camera for an orbit camera around the
		// hook, along with the orbit touch area.
		share.camSitch ();
		Assert.True (share.craneOrbitCam.activeSelf);
		Assert.False (share.craneCam.activeSelf);
		Assert.Same (Scenes.Machine<MachineControl> (share, 4).otherParts[0].transform, share.craneOrbitCam.GetComponent<UnityStandardAssets.Cameras.FreeLookCam> ().target);
		Assert.True (share.orbitTouch.activeSelf);
		share.camSitch ();
		Assert.True (share.craneCam.activeSelf);
		Assert.False (share.craneOrbitCam.activeSelf || share.orbitTouch.activeSelf);

		share = Scenes.Start (1);
		RCC_Camera cam = share.rccCam.GetComponent<RCC_Camera> ();
		// On other levels it switches the follow camera between ORBIT and TPS, showing the orbit
		// touch area only in ORBIT.
		share.camSitch ();
		Assert.Equal (RCC_Camera.CameraMode.ORBIT, cam.cameraMode);
		Assert.True (share.orbitTouch.activeSelf);
		share.camSitch ();
		Assert.Equal (RCC_Camera.CameraMode.TPS, cam.cameraMode);
		Assert.False (share.orbitTouch.activeSelf);
	}

	[Fact]
	public void HandBrakeHoldsTheMachineAndReleasesIt () {
		singletonShare share = Scenes.Start (1);
		UnityEngine.UI.Image button = share.handBreak.GetComponent<UnityEngine.UI.Image> ();
		Sprite released = button.sprite;
		Rigidbody body = Scenes.Machine<Rigidbody> (share, 0);
		// The first press makes the body kinematic without interpolation and shows the pressed
		// sprite; the second press restores both and the released sprite.
		share.fullBreaking ();
		Assert.True (body.isKinematic);
		Assert.Equal (RigidbodyInterpolation.None, body.interpolation);
		Assert.Same (share.pressedButton, button.sprite);
		share.fullBreaking ();
		Assert.False (body.isKinematic);
		Assert.Equal (RigidbodyInterpolation.Interpolate, body.interpolation);
		Assert.Same (released, button.sprite);
	}

	[Fact]
	public void TaskTextOpensOnlyWhenNoTimedDialogShowsAndClosesOnTheNextPress () {
		singletonShare share = Scenes.Start (1);
		// setCoroutine shows the given text a second later with its sound, and a task press while
		// it shows keeps that text.
		share.setCoroutine ("Great Work!");
		PlayerLoop.Play (1f);
		UnityEngine.UI.Text text = share.dialog.GetComponentInChildren<UnityEngine.UI.Text> ();
		Assert.True (share.dialog.GetComponent<AudioSource> ().isPlaying);
		share.displayMainTask ();
		Assert.True (share.dialog.activeSelf);
		Assert.Equal ("Great Work!", text.text);
		// After six seconds the dialog closes. A press then shows mainDialog, and the next press
		// closes it.
		PlayerLoop.Play (6f);
		Assert.False (share.dialog.activeSelf);
		share.displayMainTask ();
		Assert.True (share.dialog.activeSelf);
		Assert.Equal (share.mainDialog, text.text);
		share.displayMainTask ();
		Assert.False (share.dialog.activeSelf);
	}
}
