using UnityEngine;

public class FireLightControl : MonoBehaviour
{
	[Range (0.0f, 8.0f)]
		// set the fireLight's min intensity, run time to update
	public float minIntensity = 1.5f;
	[Range (0.0f, 8.0f)]
		// set the fireLight's max intensity, run time to update
	public float maxIntensity = 2.5f;
	
	private Light fireLight;
	private float randomValue;
	
	// Use this for initialization
	private void Start ()
	{
		fireLight = GetComponent<Light> ();
		// A random row of the noise field per light, so several fires started together do not
		// flicker in step.
		randomValue = Random.Range (0.0f, 65000.0f);
	}
	
	// Update is called once per frame
	private void Update ()
	{
		// PerlinNoise returns about 0 to 1 and changes smoothly with time, giving a soft flicker
		// instead of jumps.
		float a = Mathf.PerlinNoise (randomValue, Time.time);
		// Read every frame, so editor changes to the limits apply at once; e.g. noise 0.5 between
		// 1.5 and 2.5 gives 2.
		fireLight.intensity = Mathf.Lerp (minIntensity, maxIntensity, a);
	}
}
