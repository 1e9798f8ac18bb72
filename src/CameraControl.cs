using UnityEngine;

/// <summary>
/// Moves this object by its own local axes, so a rotated camera drifts along its facing rather than
/// world x, y and z.
/// </summary>
public class CameraControl : MonoBehaviour {
	[Range (-10.0f, 10.0f)]
		// set the speed of camera's movement along x
	public float cameraMoveSpeed_x;
	[Range (-10.0f, 10.0f)]
		// set the speed of camera's movement along y
	public float cameraMoveSpeed_y;
	[Range (-10.0f, 10.0f)]
	// set the speed of camera's movement along z
	public float cameraMoveSpeed_z;
	
	// Update is called once per frame
	private void Update () {
		// Speeds are units per second; scaling by Time.deltaTime keeps the drift the same at any
		// frame rate, e.g. 2 at 50 fps moves 0.04 per frame.
		gameObject.transform.Translate (cameraMoveSpeed_x * Time.deltaTime, cameraMoveSpeed_y * Time.deltaTime, cameraMoveSpeed_z * Time.deltaTime);
	}
}
