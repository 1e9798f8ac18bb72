using UnityEngine;

public class SunControl : MonoBehaviour
{
	[Range (-10.0f, 10.0f)]
		// set the speed of SunControl's rotation around x
	public float sunRotationSpeed_x;
	[Range (-10.0f, 10.0f)]
		// set the speed of SunControl's rotation around y
	public float sunRotationSpeed_y;

	// Update is called once per frame
	private void Update ()
	{
		// Speeds are degrees per second about the local axes; z is left still.
		gameObject.transform.Rotate (sunRotationSpeed_x * Time.deltaTime, sunRotationSpeed_y * Time.deltaTime, 0);
	}
}
