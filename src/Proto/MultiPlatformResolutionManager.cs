/*
 * In Awake, sets this object's camera viewport to pcRect, which by default is a full-width band
 * covering 15% to 85% of the screen height.
 */
using UnityEngine;

namespace Proto
{
	public class MultiPlatformResolutionManager : MonoBehaviour
	{
		private Camera camera;
		public Rect pcRect = new Rect(0, 0.15f, 1, 0.7f);
		public Rect mobileRect = new Rect(0, 0.30f, 1, 0.7f);

		private void Awake()
	    {
			camera = GetComponent<Camera>();
			AdjustRect();
		}

		void AdjustRect()
		{
			GetComponent<Camera>().rect = pcRect;
		}
	}
}
