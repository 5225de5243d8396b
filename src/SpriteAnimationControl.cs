/*
 * Caches the object's PackedSprite on Awake. Each frame it copies PauseMenu.isGamePaused into
 * animationPaused, writing the flag only when the two differ.
 */
using UnityEngine;
[System.Serializable]
public class SpriteAnimationControl : MonoBehaviour {
	
	private bool animationPaused;
    
    
    private object spriteAnimation;
   
	public void Awake ()
	{
	
        spriteAnimation = (PackedSprite)this.gameObject.GetComponent(typeof(PackedSprite));
        
	}

	public void Update ()
	{
	
	
		if(PauseMenu.isGamePaused && !animationPaused)
			{
				animationPaused = true;
			}
	
			if(!PauseMenu.isGamePaused && animationPaused)
			{
				animationPaused = false;
			}

	}
}
