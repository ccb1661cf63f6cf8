// Stand-in for the Standard Assets camera image effects: renderer effects, so nothing is drawn here; each script keeps
// enabled and the settings the game gives it.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class NoiseAndScratches : MonoBehaviour
	{
		public float grainIntensityMin = 0.1f;
		public float grainIntensityMax = 0.2f;
	}

	public class VignetteAndChromaticAberration : MonoBehaviour { }

	public class DepthOfFieldDeprecated : MonoBehaviour { }
}
