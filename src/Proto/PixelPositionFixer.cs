/*
 * In the editor outside play mode, snaps the local x and y position to multiples of 1/8 on every
 * update, leaving z unchanged.
 */
using UnityEngine;

namespace Proto
{
	[AddComponentMenu("Proto/PixelPositionFixer")]
	[ExecuteInEditMode]
	public class PixelPositionFixer : MonoBehaviour
	{
		// Update is called once per frame
		void Update()
		{
			if (!Application.isPlaying) {
				// Example: x = 1.3 gives Round(10.4) = 10, so x becomes 1.25.
				transform.localPosition = new Vector3(Mathf.Round(transform.localPosition.x * 8) / 8, Mathf.Round( transform.localPosition.y * 8)/8, transform.localPosition.z);
			}
		}
	}
}
