// Stand-in for Unity's Standard Assets: the free-look camera keeps its target. The other
// namespaces are named by using lines only and hold nothing here.
using UnityEngine;

namespace UnityStandardAssets.Cameras {

	public class FreeLookCam : MonoBehaviour {
		public Transform target;

		public void SetTarget (Transform newTarget) {
			target = newTarget;
		}
	}
}

namespace UnityStandardAssets.Vehicles.Car {
}

namespace UnityStandardAssets.Utility {
}

namespace UnityStandardAssets.CrossPlatformInput {
}
