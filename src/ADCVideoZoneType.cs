/*
 * Enumerates three video zone kinds, with None as the zero default.
 */
using UnityEngine;

public enum ADCVideoZoneType{
	None = 0,
	Interstitial = 1,
	V4VC = 2
}
