using System;
using UnityEngine;

/// <summary>
/// Starts a level from the command line: builds its scene, plays about eight seconds of game time
/// and prints the game's log, the task text when the dialog shows and the machine under control.
/// </summary>
public static class Program {

	public static int Main (string[] args) {
		int level, objectives = 3;
		if (args.Length < 1 || !int.TryParse (args[0], out level) || level < 1 || level > 19 || (args.Length > 1 && !int.TryParse (args[1], out objectives))) {
			Console.Error.WriteLine ("usage: dotnet run --project example -- LEVEL [OBJECTIVES]   (LEVEL from 1 to 19, OBJECTIVES 3 by default)");
			return 2;
		}
		singletonShare share = LevelScene.Build (level, objectives);
		GameObject controlled = null;
		bool dialogShown = false;
		PlayerLoop.Play (0f);
		for (int frame = 0; frame < 8f / PlayerLoop.FrameTime; frame++) {
			if (share.currentMachine != controlled) {
				controlled = share.currentMachine;
				Console.WriteLine ("[" + Time.time + " s] under control: " + controlled.name);
			}
			if (share.dialog.activeSelf != dialogShown) {
				dialogShown = share.dialog.activeSelf;
				Console.WriteLine ("[" + Time.time + " s] " + (dialogShown ? "task: " + share.dialog.GetComponentInChildren<UnityEngine.UI.Text> ().text : "task text hidden"));
			}
			PlayerLoop.Play (PlayerLoop.FrameTime);
		}
		return 0;
	}
}
