using UnityEngine;

[System.Serializable]
public class Wall : MonoBehaviour {
	
	/// <summary>
	/// Only prints a debug message when a CharacterController touches this object.
	/// </summary>
	public void OnControllerColliderHit(ControllerColliderHit hit) {
		print ("test555555555555");
	}
	
	
	
	// Update is called once per frame
	public void Update () {
	}
}
