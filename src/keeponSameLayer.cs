using UnityEngine;

[System.Serializable]
public class keeponSameLayer : MonoBehaviour {
	// Update is called once per frame
	public virtual void Update () {
		// Pins y to 0 every frame while keeping x and z.
		transform.position = new Vector3(transform.position.x, 0, transform.position.z);
	}
}
