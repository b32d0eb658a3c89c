/*
 * Starts levels 1, 3 and 12 and checks what singletonShare.Start sets up in the first frame: which
 * machines are active and which one is current, where the follow camera and minimap point, which
 * crane or helicopter views and buttons show, and when the task dialog opens and closes.
 */
using UnityEngine;
using Xunit;

public class LevelStartTests {

	[Fact]
	public void LevelsStartWithTheirMachinesCamerasAndTaskText () {
		singletonShare share = Scenes.Start (1);
		Assert.True (share.machines[0].activeSelf && share.machines[1].activeSelf);
		Assert.False (share.machines[2].activeSelf);
		Assert.Same (share.machines[0], share.currentMachine);
		Assert.True (Scenes.Machine<MachineControl> (share, 0).isControllable);
		Assert.Same (share.machines[0], share.rccCam.GetComponent<RCC_Camera> ().playerCar);
		Assert.Same (share.machines[0], share.minimapObj.GetComponent<bl_MiniMap> ().target);
		Assert.True (share.levelItems[0].item.activeSelf);
		Assert.False (share.dialog.activeSelf);
		// The task dialog opens one second into the level, and its text begins with the level's
		// number.
		PlayerLoop.Play (1f);
		Assert.True (share.dialog.activeSelf);
		Assert.StartsWith ("Level 1:", share.dialog.GetComponentInChildren<UnityEngine.UI.Text> ().text);
		// The dialog then stays up for six seconds: at seven seconds less one frame it still
		// shows, and the next frame hides it.
		PlayerLoop.Play (6f - PlayerLoop.FrameTime);
		Assert.True (share.dialog.activeSelf);
		Scenes.Frames (1);
		Assert.False (share.dialog.activeSelf);

		share = Scenes.Start (3);
		Assert.Same (share.machines[4], share.currentMachine);
		Assert.True (share.craneLevel && share.craneCam.activeSelf);
		Assert.Equal (share.craneCamPos[0].position, share.craneCam.transform.position);
		Assert.True (share.ObjPoints[0].activeSelf);
		Assert.False (share.ObjPoints[1].activeSelf);
		Assert.False (share.handBrakeButton.gameObject.activeSelf);

		share = Scenes.Start (12);
		Assert.Same (share.machines[7], share.currentMachine);
		Assert.True (share.heliCam.activeSelf);
		Assert.True (Scenes.Machine<MachineControl> (share, 0).otherObjects[1].activeSelf);
		Assert.False (share.camswitcher.gameObject.activeSelf);
	}
}
