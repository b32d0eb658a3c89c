using UnityEngine;
using Xunit;

// The engine's scene and the game's singletons are static, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

static class Scenes {

	/// <summary>Builds the level scene and plays its first frame, in which singletonShare.Start sets the level up.</summary>
	public static singletonShare Start (int level, int objectives = 3) {
		singletonShare share = LevelScene.Build (level, objectives);
		PlayerLoop.Play (0f);
		return share;
	}

	public static void Frames (int count) {
		PlayerLoop.Play (count * PlayerLoop.FrameTime);
	}

	/// <summary>A contact's other side: a collider on an object with the given tag.</summary>
	public static Collider Tagged (string name, string tag) {
		GameObject go = new GameObject (name);
		go.tag = tag;
		return go.AddComponent<BoxCollider> ();
	}

	public static T Machine<T> (singletonShare share, int index) {
		return share.machines[index].GetComponent<T> ();
	}
}
