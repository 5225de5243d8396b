/*
 * Shows the level-complete screen. Awake fills the count labels, adds this level's score to the
 * running total, and starts tracking a timed event. Update shows the upgrade button only when it
 * applies, and raycasts a single finished touch to continue, return to the main menu or buy the
 * unlock. OnPurchasedNotifiction stores the purchase flag that Update reads.
 */
using UnityEngine;

public class LevelCompleteTapControl : MonoBehaviour {
		
		public	GUITexture	loadingGUI;
		
		private	TextMesh	Count_Bullets;
		private	TextMesh	Count_FireBullets;
		private	TextMesh	Count_PrizesBullets;
		private	TextMesh	Count_TripleBullets;
		private	TextMesh	Score;
		private	TextMesh	TotalScore;
		
		private GameObject buttonUpgrade;
		private GameObject buttonContinue;
		
		
		//This is called after the app store confirms you have made a purchase
    public void  OnPurchasedNotifiction (string prodID) {
    		Debug.Log("LevelSelectTapControl; OnPurchasedNotifiction; prodID: " + prodID);  
						// The key is lowercased here and lowercased again in Update's lookup of
						// getFullName("unlockGame"), so the two match whatever case the product id
						// arrives in.
						PlayerPrefs.SetInt(prodID.ToLower(), 1);
    }
		
    // Called before anything else is called.
    // Let's just say, it's like the Constructor method from the object-oriented world.
    public void Awake () {
				
				//Begin a time event
				ExternalFunctions.TrackTimedEvent("Level " + Settings.curLevel, true );
				

				// Apply quality settings
				Settings.applyQuality();
				
				Settings.playMenuBGMusic();
				
				buttonUpgrade = GameObject.Find("buttonUpgrade");
				buttonContinue = GameObject.Find("buttonContinue");

				GameObject curObj = GameObject.Find("Count_Bullets");
				if(curObj)
				 	Count_Bullets =	 (TextMesh)curObj.GetComponent(typeof(TextMesh));
				
				curObj = GameObject.Find("Count_FireBullets");
				if(curObj)
				 	Count_FireBullets =	 (TextMesh)curObj.GetComponent(typeof(TextMesh));
				
				curObj = GameObject.Find("Count_PrizesBullets");
				if(curObj)
				 	Count_PrizesBullets =	 (TextMesh)curObj.GetComponent(typeof(TextMesh));
				
				curObj = GameObject.Find("Count_TripleBullets");
				if(curObj)
				 	Count_TripleBullets =	 (TextMesh)curObj.GetComponent(typeof(TextMesh));
				
				curObj = GameObject.Find("Score");
				if(curObj)
				 	Score =	 (TextMesh)curObj.GetComponent(typeof(TextMesh));
				curObj = GameObject.Find("TotalScore");
				if(curObj)
				 	TotalScore =	 (TextMesh)curObj.GetComponent(typeof(TextMesh));
			 

			 	Count_Bullets.text = Settings.bulletCount + "";
			 	Count_FireBullets.text = Settings.fireBulletCount + "";
			 	Count_PrizesBullets.text = Settings.prizesCount + "";
			 	Count_TripleBullets.text = Settings.tripleBulletCount + "";
			 	 
				// Each kind of shot has its own weight, plus a base of 10. For example, 3 bullets,
				// 1 triple, 2 fire and 1 prize give 10+30+11+24+13 = 88.
				int addScore =  10 + Settings.bulletCount*10 + Settings.tripleBulletCount*11 +
														Settings.fireBulletCount*12 + Settings.prizesCount*13;
			
			 	Score.text = addScore + "";
				// Settings.totalScore is accumulated, so every time Awake runs the score is added
				// again.
				Settings.totalScore +=	addScore;
			 	TotalScore.text = Settings.totalScore + "";
    }
   	
    
    public void Update () {
				print ( "Settings.levelsPass"  + Settings.levelsPass);
				//Check if this is the first paid app if yes disable the upgrade button 
				if ( GlobalSettingObject.GetGlobalSettingObject().isEnableInApp )
						if (PlayerPrefs.GetInt(ExternalFunctions.getFullName("unlockGame").ToLower()) != 1 && !GlobalSettingObject.GetGlobalSettingObject().isPaid )
								buttonUpgrade.active = true;
						else
								buttonUpgrade.active = false;
				else
						buttonUpgrade.active = false;
			
				int touchCount = Input.touchCount;
				// Only a single touch counts, and only on the frame its phase is Ended, so a
				// release fires one action.
				if ( touchCount == 1 )
				{
					Touch touch;
					touch = Input.GetTouch(0);
					
					if ( touch.phase == TouchPhase.Ended )
					{
					    Ray ray;
					    RaycastHit hit;
						    
					    ray = Camera.main.ScreenPointToRay( new Vector3( touch.position.x, touch.position.y ) );
						    
					    Debug.DrawRay( ray.origin, ray.direction * 10, Color.green );						
						    
					    if ( Physics.Raycast( ray, out hit ) )
						{
							    if( hit.collider.gameObject.tag == "levelComplete_Continue" )
									{
										// increase level id
										
										Settings.curLevel++;
										Settings.celanUpStaticObjects();
										Settings.celanStatistics();
										// The loading overlay is placed at viewport centre
										// (0.5,0.5) before the scene load.
										Instantiate(loadingGUI, new Vector3(0.5f,0.5f,0), Quaternion.identity);
										Application.LoadLevel("Level" + Settings.curLevel);
									}
									if( hit.collider.gameObject.tag == "levelComplete_MainMenu" ){
										
										Instantiate(loadingGUI, new Vector3(0.5f,0.5f,0), Quaternion.identity);
										Application.LoadLevel("mainMenu");
									}
									if( hit.collider.gameObject.tag == "levelComplete_Upgrade" )
										ExternalFunctions.BuyItem(ExternalFunctions.getFullName("unlockGame"));
						}
					}
				}
				
    }
	
    public void Main () {
        
    }
    
}
