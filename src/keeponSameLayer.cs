using UnityEngine;

[System.Serializable]
public class keeponSameLayer : MonoBehaviour {
	// Update is called once per frame
	public virtual void Update () {
		int tmpInt = 0;
		Vector3 tmpVector3 = transform.position;
		// Pins y to 0 every frame while keeping x and z.
		transform.position = tmpVector3 = new Vector3(transform.position.x, 
			tmpVector3.y = tmpInt, transform.position.z);
	}
}
