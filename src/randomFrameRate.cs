/*
 * After a 0.1 s delay, starts the default animation at a random frame. It uses the SuperSprite if
 * there is one, otherwise the PackedSprite's first animation.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class randomFrameRate : MonoBehaviour {
	// Use this for initialization
	public virtual IEnumerator Start () {
		yield return new WaitForSeconds(0.1f);
		
		SuperSprite superSprite = (SuperSprite)GetComponent(typeof(SuperSprite));
		int playFromFrame = 0;
		
		if(!superSprite){
			PackedSprite packedSprite = (PackedSprite)GetComponent(typeof(PackedSprite));
			// Random.Range with int arguments excludes its maximum, so with 10 frames the starting
			// frame is 0 to 8.
			playFromFrame = Random.Range(0, packedSprite.animations[0].GetFrameCount()-1);
			packedSprite.PlayAnim(0, playFromFrame);
		} else{
			SuperSpriteAnimElement tmpSpriteAnims = superSprite.animations[superSprite.defaultAnim].spriteAnims[0];
			playFromFrame =Random.Range(0, tmpSpriteAnims.sprite.GetAnim(tmpSpriteAnims.animName).GetFrameCount()-1);
			superSprite.PlayAnim(superSprite.defaultAnim, playFromFrame);	
		}		
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
	}
}
