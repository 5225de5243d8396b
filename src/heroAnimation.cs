/*
 * Sets the hero sprite's frame from its smoothed direction to the cursor instead of letting the
 * animation play. Awake builds a descending angle table and caches the SuperSprite. Start waits
 * 0.1 s, then plays and pauses "move". After that, each Update asks getHeroFrame for the frame
 * that matches the current angle and sets it directly, until playDanceAnimation switches to
 * dancing.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class heroAnimation : MonoBehaviour {
	public Transform cursorObj;
	private Quaternion curRotation;
	private float angleMin=-14.8f;
	private int angleMax=55;
	private int frameMin=28;
	private int frameMax=1;
	private SuperSprite superSprite;
	private bool isDancing;

	private SuperSprite tmpAnimationObject;
	private int[] tmpFrameAngles = new int[29];
	private int testFrameIndex = 27;
	
	public virtual void Awake(){		
		float a_0 = 52.4f;
		float a_1 = 51.6f;
		float a_2 = 50.47f;
		float a_3 = 48.61f;
		float a_4 = 46.5f;
		float a_5 = 44.65f;
		float a_6 = 42.45f;
		float a_7 = 40.13f;
		float a_8 = 38.1f;
		float a_9 = 34.8f;
		float a_10 = 34.07f;
		float a_11 = 31.9f;
		float a_12 = 30.0f;
		float a_13 = 27.06f;
		float a_14 = 24.3f;
		float a_15 = 21.9f;
		float a_16 = 19.24f;
		float a_17 = 15.88f;
		float a_18 = 12.66f;
		float a_19 = 9.8f;
		float a_20 = 6.7f;
		float a_21 = 3.2f;
		float a_22 = 1.03f;
		float a_23 = -1.5f;
		float a_24 = -3.85f;
		float a_25 = -6.6f;
		float a_26 = -9.5f;
		
		// Entry 0 repeats entry 1's angle, and entry 28 is never set, so it stays 0. Casting to
		// int truncates toward zero, so 15.88 becomes 15 and -9.5 becomes -9.
		tmpFrameAngles[0] = (int)a_0;
		tmpFrameAngles[1] = (int)a_0;
		tmpFrameAngles[2] = (int)a_1;
		tmpFrameAngles[3] = (int)a_2;
		tmpFrameAngles[4] = (int)a_3;
		tmpFrameAngles[5] = (int)a_4;
		tmpFrameAngles[6] = (int)a_5;
		tmpFrameAngles[7] = (int)a_6;
		tmpFrameAngles[8] = (int)a_7;
		tmpFrameAngles[9] = (int)a_8;
		tmpFrameAngles[10] = (int)a_9;
		tmpFrameAngles[11] = (int)a_10;
		tmpFrameAngles[12] = (int)a_11;
		tmpFrameAngles[13] = (int)a_12;
		tmpFrameAngles[14] = (int)a_13;
		tmpFrameAngles[15] = (int)a_14;
		tmpFrameAngles[16] = (int)a_15;
		tmpFrameAngles[17] = (int)a_16;
		tmpFrameAngles[18] = (int)a_17;
		tmpFrameAngles[19] = (int)a_18;
		tmpFrameAngles[20] = (int)a_19;
		tmpFrameAngles[21] = (int)a_20;
		tmpFrameAngles[22] = (int)a_21;
		tmpFrameAngles[23] = (int)a_22;
		tmpFrameAngles[24] = (int)a_23;
		tmpFrameAngles[25] = (int)a_24;
		tmpFrameAngles[26] = (int)a_25;
		tmpFrameAngles[27] = (int)a_26;
		
		
		tmpAnimationObject = (SuperSprite)GetComponent(typeof(SuperSprite));
		superSprite = (SuperSprite)GetComponent(typeof(SuperSprite));
		curRotation = Quaternion.LookRotation(cursorObj.position-transform.position, Vector3.up);
    }
	
	// Use this for initialization
	public virtual IEnumerator Start () {
		yield return new WaitForSeconds(0.1f);
		
		superSprite.PlayAnim("move");
        superSprite.PauseAnim();
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if(!isDancing){
			int curframe = getHeroFrame();
			SuperSpriteAnim anim = superSprite.GetCurAnim();
			
			if(anim!=null){		
				// если одна анимация, то это будет нормально работать только на такой анимацоннйо структуре
				SuperSpriteAnimElement spriteElement = anim.spriteAnims[0];
				// Frames 0 and 1, and indices past the clip's last frame, are skipped, so the
				// previously shown frame stays.
				if(curframe>1 && curframe<=spriteElement.anim.GetFrameCount()-1) spriteElement.sprite.SetCurFrame(curframe);
			}
			
		}
	}
	public virtual void playDanceAnimation(){
		isDancing = true;
		// Nothing in this class clears isDancing, so Update stops driving frames from here on.
		tmpAnimationObject.defaultAnim = 1;
		tmpAnimationObject.DoAnim("danceStart");
	}
	public virtual int getHeroFrame(){
		Quaternion newQuaternion = Quaternion.LookRotation(cursorObj.position-transform.position, Vector3.up);
		curRotation = Quaternion.Slerp(curRotation, newQuaternion, Time.deltaTime * 10);
		
		// Scales the quaternion's y component by 180/π and compares the result with the table as
		// degrees.
		float rotationY = curRotation.y * 180/Mathf.PI;
		
		int frameId =0;
		
		// Scans from the lowest angle upward, and the first entry at or above rotationY gives
		// frame i+1. Example: 20 passes entries 27 to 17 (entry 17 holds 19) and stops at 16 (21),
		// returning 17. Above 52 it returns 0.
		for(int i = 27;i>=0;i--){
			if(rotationY > tmpFrameAngles[i]) continue;
			frameId = i+1;
			break;
		}
		
		return frameId;
	}
}
