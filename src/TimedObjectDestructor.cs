using UnityEngine;

//this class will dectruct(delete) an object after specific time.
[System.Serializable]
public class TimedObjectDestructor : MonoBehaviour {
	public float timeOut = 1.0f;//time to destruct
	public bool detachChildren = false;//if objects detach child
	
	public virtual void Awake(){
		// timeOut is read once here; later changes do not reschedule.
		Invoke ("DestroyNow", timeOut);
	}
	
	public virtual void DestroyNow () {
		if (detachChildren) {
			// Detached children outlive this object.
			transform.DetachChildren();
		}
		DestroyObject (gameObject);
	}
}
