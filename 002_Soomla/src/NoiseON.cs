/*
 * TurnUp raises the grain range of this object's noise effect to 1.5–2.0, and BlackOut enables its
 * vignette effect, so both components must be on this object.
 */
using UnityEngine;

public class NoiseON : MonoBehaviour {

	public void TurnUp() {
		gameObject.GetComponent<UnityStandardAssets.ImageEffects.NoiseAndScratches>().grainIntensityMin = 1.5f;
		gameObject.GetComponent<UnityStandardAssets.ImageEffects.NoiseAndScratches>().grainIntensityMax = 2.0f;
	}

	public void BlackOut() {
		gameObject.GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>().enabled = true;
	}
}
