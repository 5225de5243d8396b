using UnityEngine;

public class CameraSertSettingBasedOnDevice : MonoBehaviour
{
    public CameraSertSettingBasedOnDevice()
    {
    }

	// Use this for initialization
	public void Start ()
	{
		Camera cam = (Camera)GetComponent(typeof(Camera));	
		// iPad models get a wider orthographic view (34) than other devices (30).
		if(Settings.getDeviceType()==iPhoneGeneration.iPad1Gen || Settings.getDeviceType()==iPhoneGeneration.iPad2Gen)
		cam.orthographicSize = 34;
		else
		cam.orthographicSize = 30;
	}
	
	// Update is called once per frame
	public void Update ()
	{
	}
}
