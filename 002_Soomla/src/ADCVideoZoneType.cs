/// <summary>
/// The kind of ad a zone serves: interstitial videos, or V4VC (video for virtual currency) rewards.
/// </summary>
public enum ADCVideoZoneType {
	Interstitial,
	V4VC
}
