// Stand-in for the EVP vehicle physics package: the camera's target and follow settings, and the
// input's switch to tilt steering. No physics.
using UnityEngine;

namespace EVP {

	public class VehicleCameraController : MonoBehaviour {
		public Transform target;
		public SmoothFollowSettings smoothFollowSettings = new SmoothFollowSettings ();

		public class SmoothFollowSettings {
			public float height;
			public bool followVelocity = true;
		}
	}

	public class VehicleStandardInput : MonoBehaviour {
		public bool tiltSteering;

		public void SetTilt () {
			tiltSteering = true;
		}
	}
}
