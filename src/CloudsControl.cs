using UnityEngine;

public class CloudsControl : MonoBehaviour {
	
	// Set the speed of the clouds
	[Range (-10.0f, 10.0f)]
		// set the speed of CloudsControl's movement along x
	public float cloudsMoveSpeed_x;
	[Range (-10.0f, 10.0f)]
		// set the speed of CloudsControl's movement along z
	public float cloudsMoveSpeed_z;
	
	// Update is called once per frame
	private void Update () {
		// Y is held at zero so the cloud layer keeps its height and only slides sideways, at units
		// per second.
		gameObject.transform.Translate (cloudsMoveSpeed_x * Time.deltaTime, 0, cloudsMoveSpeed_z * Time.deltaTime);
	}
}
