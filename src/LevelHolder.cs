using UnityEngine;

public class LevelHolder : MonoBehaviour {

		//When you dont spesfy a value in the editier ir will take 0
		public int	curLevelIndex;
		/// <summary>
		/// Start always overwrites this from progress, so the Inspector value has no effect.
		/// </summary>
		public bool	isLocked 			= true;
		
		private GameObject	numberPanel;
		private GameObject	numberLockPanel;
		private Transform	numberText;
		
    // Called before Update(), good place to init stuff.
    public void Start () {
				numberPanel 			=  transform.Find("numberPanel").gameObject;
				numberLockPanel 	=  transform.Find("numberLockPanel").gameObject;
				numberText 				=  transform.Find("numberText");
				

				// Tiles up to and including levelsPass are unlocked. With levelsPass 0 only a tile
				// at index 0, the Inspector default, is open.
				if ( curLevelIndex <= Settings.levelsPass) {
					numberLockPanel.renderer.enabled = false;
					isLocked = false;
				} else {
					numberPanel.renderer.enabled = false;
					numberText.gameObject.renderer.enabled = false; 
					isLocked = true;
				}
					
					
					
				// The number is filled in even when locked, but its renderer is off, so it stays
				// hidden.
				TextMesh textText = (TextMesh)numberText.GetComponent(typeof(TextMesh));
				textText.text = curLevelIndex + "";
    }
    
    // Called every frame. 
    // This is where we'll put most of our logic.
    public void Update () {
       
    }
    
    public void Main () {
        
    }
    
}
