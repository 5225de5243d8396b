/*
 * Chooses a frame of the first packed-sprite animation, kept paused, from the smoothed direction
 * to the cursor. It maps the angle range -15..57 linearly onto frames 29..1.
 */
using UnityEngine;

[System.Serializable]
public class heroHandAnimation : MonoBehaviour {
	public Transform cursorObj;
	public Quaternion curRotation;
	private int angleMin=-15;
	private int angleMax=57;
	private int frameMin=29;
	private int frameMax=1;
	
	private PackedSprite packedSprite;
	
	public virtual void Awake(){
		packedSprite = (PackedSprite)GetComponent(typeof(PackedSprite));
		packedSprite.PlayAnim(0);
		packedSprite.PauseAnim();
	}
	
	// Update is called once per frame
	public virtual void Update () {
		Quaternion newQuaternion = Quaternion.LookRotation(cursorObj.position-transform.position, Vector3.up);
		curRotation = Quaternion.Slerp(curRotation, newQuaternion, Time.deltaTime * 2);
		
		float rotationY = curRotation.y * 180/Mathf.PI;
		
		// Example: rotationY 21 gives (36 * -28) / 72 + 29 = 15, and the float result is truncated
		// to an int.
		int frameId = (int)((rotationY-angleMin)*(frameMax-frameMin)/(angleMax-angleMin)+frameMin);
		UVAnimation anim = packedSprite.GetCurAnim();		
		print(anim);
		
		// Only frames 2 through count-2 are applied.
		if((frameId>1) && (frameId < anim.GetFrameCount()-1)){
			packedSprite.SetCurFrame(frameId);
		}
		print(frameId);
	}
}
