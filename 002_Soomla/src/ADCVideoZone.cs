/*
 * Pairs a raw AdColony zone id with the kind of ad that zone serves.
 */
using UnityEngine;

public class ADCVideoZone {
	public string zoneId = string.Empty;
	public ADCVideoZoneType zoneType;
	
	public ADCVideoZone(string newZoneId, ADCVideoZoneType newVideoZoneType){
		this.zoneId = newZoneId;
		this.zoneType = newVideoZoneType;
	}
}
