// Stand-in for the minimap plug-in: the map keeps the object it follows, an item whether its icon
// is hidden. Nothing is drawn.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour {
	public GameObject target;

	public void SetTarget (GameObject newTarget) {
		target = newTarget;
	}
}

public class bl_MiniMapItem : MonoBehaviour {
	public bool iconHidden;

	public void HideItem () {
		iconHidden = true;
	}
}
