/*
 * Each frame, turns this transform toward the cursor about the vertical axis, smoothed by a Slerp
 * at rate deltaTime*10.
 */
using UnityEngine;

[System.Serializable]
public class heroHand : MonoBehaviour {
	public Transform cursorObj;
	
	// Update is called once per frame
	public virtual void Update () {
		Quaternion tmpRotations = 
			Quaternion.LookRotation(cursorObj.position-transform.position, Vector3.up);
		tmpRotations.x = 0;
		tmpRotations.z = 0;
		
		transform.rotation = 
			Quaternion.Slerp(transform.rotation, tmpRotations, Time.deltaTime * 10);
	}
}
