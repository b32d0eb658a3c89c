// Stand-in for the game template's level manager: it holds the level number and the objectives
// left, and keeps what the level ended in. The template's menus and level data are not rebuilt.
using UnityEngine;

public class GameManager : MonoBehaviour {
	public static GameManager Instance;

	public int CurrentLevel;
	public int Objectives;
	public bool levelComplete;
	public bool levelLost;
	public int lossReason;

	void Awake () {
		Instance = this;
	}

	/// <summary>One objective is done; at none left the level is complete.</summary>
	public void TaskComplete () {
		Objectives--;
		if (Objectives <= 0 && !levelComplete) {
			levelComplete = true;
			Debug.Log ("Level " + CurrentLevel + " complete");
		}
	}

	/// <summary>The level is lost with its reason; only the first loss counts.</summary>
	public void GameLoose (int reason) {
		if (!levelLost) {
			levelLost = true;
			lossReason = reason;
			Debug.Log ("Level " + CurrentLevel + " lost, reason " + reason);
		}
	}
}
