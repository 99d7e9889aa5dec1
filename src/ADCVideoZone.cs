using UnityEngine;
//A simple class to hold a video zone configuration
public class ADCVideoZone 
{
	//Video zone type
	public ADCVideoZoneType zoneType;
	//Id of the video zone
	public string zoneId = string.Empty;

	//Construct a video zone configuration passing it's id and type
	public ADCVideoZone (string newZoneId, ADCVideoZoneType newVideoZoneType)
	{
		// The id is not checked, so a null argument replaces the empty-string default.
		zoneId = newZoneId;
		zoneType = newVideoZoneType;

	}
}
