/*
 * Plays a named clip on the object's legacy Animation component.
 */
using UnityEngine;

[System.Serializable]
public class ninja : MonoBehaviour {
	public ninja(){}

	public virtual void PlayAnimationClip(string anim){		
		this.animation.Play(anim);
	}
}
