using UnityEngine;

/// <summary>
/// A scene item that a level can switch on; singletonShare.levelItemsIndex picks which.
/// </summary>
[System.Serializable]
public struct ItemVarStruct {
	public GameObject item;
}
