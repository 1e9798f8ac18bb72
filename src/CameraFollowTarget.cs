/*
 * Eases a rig toward a target after each frame's movement, following only height and depth, and
 * slides the child camera sideways with the joystick's horizontal input.
 */
using UnityEngine;
using DG.Tweening;

public class CameraFollowTarget : MonoBehaviour
{
	public GameObject FollowTargetOBJ, TheCamera;
	public VirtualJoystick virtualjoystick;

	static CameraFollowTarget instance;

	public static CameraFollowTarget Instance {
		get {
			return instance;
		}
	}

	void Awake ()
	{
		instance = this;
	}
	
	void LateUpdate ()
	{
		if (FollowTargetOBJ != null) {
			// Using Time.deltaTime as the factor closes roughly that fraction of the gap per
			// frame, about 1/60 at 60 fps, giving a soft lag.
			Vector3 v3 = Vector3.Lerp (transform.position, FollowTargetOBJ.transform.position, Time.deltaTime);
			transform.position = new Vector3 (transform.position.x, v3.y, v3.z);

			// A full joystick tilt of 1 targets a sideways camera offset of 7 units.
			TheCamera.transform.localPosition = new Vector3 (Mathf.Lerp (TheCamera.transform.localPosition.x, virtualjoystick.InputDirection.x * 7f, Time.deltaTime), TheCamera.transform.localPosition.y, TheCamera.transform.localPosition.z);
		}
	}
}
