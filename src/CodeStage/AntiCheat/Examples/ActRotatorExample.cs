/*
 * Spins its object about its own y axis at a steady rate.
 */
using UnityEngine;

namespace CodeStage.AntiCheat.Examples
{
	[AddComponentMenu("")]
	public class ActRotatorExample : MonoBehaviour
	{
		[Range(1, 100)]
		public float speed = 5f;
	
		private void Update()
		{
			// Multiplying by deltaTime makes speed degrees per second: 5 turns five degrees each
			// second.
			transform.Rotate(0, speed * Time.deltaTime, 0);
		}
	}
}
