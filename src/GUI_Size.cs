/*
 * On an iPhone4 device type, doubles the attached GUITexture's pixel inset and the GUIText's
 * offset, and swaps in the ratina font and material.
 */
using UnityEngine;

public class GUI_Size : MonoBehaviour {
     
	public	Font	ratinaFont;
	public	  Material ratinaFontMaterial;
	
    // Called before Update(), good place to init stuff.
    public void Start () {

			  
			if (Settings.getDeviceType() == iPhoneGeneration.iPhone4){
				if (guiTexture){
					// For example, an inset of (10,20,64,32) becomes (20,40,128,64).
					guiTexture.pixelInset = new Rect( guiTexture.pixelInset.x * 2,  guiTexture.pixelInset.y * 2,  guiTexture.pixelInset.width * 2,  guiTexture.pixelInset.height * 2);
				}
				if (guiText){
					guiText.pixelOffset = new Vector2(guiText.pixelOffset.x * 2,guiText.pixelOffset.y * 2 );
					guiText.font = ratinaFont;
					guiText.material = ratinaFontMaterial;
				}
			}

    }
    
    public void Update () {
       
    }
   
    public void Main () {
        
    }
    
}
