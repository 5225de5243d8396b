/*
 * Runs the player's ball. Static methods spend a shot from the Settings stocks and spawn one ball,
 * a fireball or three balls. Each spawned instance counts itself into firedBulletCount in Awake
 * and counts itself out in destroyBullet. In between, Update records velocity, enforces the
 * lifetime, leaves clouds and refreshes the HUD, while OnCollisionEnter plays surface sounds,
 * handles teleports, prizes and fireball smashing, and enforces the bounce limit. Firing is
 * refused while firedBulletCount is nonzero, so a new shot waits until every ball in flight is
 * gone, and a BT_INITIAL instance is never counted, timed, bounce-limited or destroyed by
 * destroyBullet.
 */
using System;
using UnityEngine;

public class Bullet : MonoBehaviour
{
 	public GameObject explosionObject;
 	public GameObject fireExplosionObject; 
 	/// <summary>
 	/// Selects the behaviour of Awake, OnCollisionEnter, Update and destroyBullet; the constructor
 	/// supplies BT_TYPICAL as the default.
 	/// </summary>
 	public BULLET_TYPE curBulletType ; 
 	/// <summary>
 	/// putCloud indexes this array at random, so it needs at least one prefab.
 	/// </summary>
 	public GameObject [] clouds ;
	/// <summary>
	/// Counted bounces; teleports and prizes do not add to it, and the HUD shows the bounce limit
	/// minus this value.
	/// </summary>
	public int curHitCount; 
	 
	 // ========= UI ==================
	 [NonSerialized]
	 private static GUITexture fireBallButton;
	 [NonSerialized]
	 private static GUITexture tripleBallButton;
	 // =======================================
	 
	 [NonSerialized]
	 public static int firedBulletCount;
	 [NonSerialized]
	 public static float bulletFiredTime;
	 
	 /// <summary>
	 /// Time.time at Awake; the start of both the lifetime check in Update and the countdown the
	 /// HUD shows.
	 /// </summary>
	 public float creationTime;
	 
	/// <summary>
	/// -1 while the ball is live; once a fireball goes inert, it holds the whole-second Time.time
	/// after which Update destroys the object.
	/// </summary>
	private int fireButtonRemoveDelay;
	
	/// <summary>
	/// Where the last cloud was placed, or the spawn point before any cloud.
	/// </summary>
	private Vector3 lastBullenPoint ;
	
	[NonSerialized]
	public static GameObject lastBulletObject ;
	
	[NonSerialized]
	public static BULLET_TYPE lastBulletObjectType;
	
 	private AudioClip bulletBumpWall;
 	private AudioClip bulletBumpFloor;
 	private AudioClip bulletBumpRotateBox;
 	private AudioClip bulletBumpMetalBox;
 	private AudioClip bulletBumpWoodBox;
 	private AudioClip bulletBumpRadiationBox;
 	private AudioClip bulletTeleport;
 	private AudioClip bombExplosion;
 	private AudioClip selfExplosion;
 	private AudioClip spikesExplosion;
 	
	/// <summary>
	/// Velocity from the latest Update, taken before the physics step that produced the collision.
	/// OnCollisionEnter writes it back so that smash, teleport and prize hits do not deflect the
	/// ball.
	/// </summary>
	private Vector3 prevVelocity;
	
	 // ========= UI ==================
	 [NonSerialized]
	 private static GameObject GUI_TextBuletCount;
	 [NonSerialized]
	 private static GameObject GUI_TextFireBuletCount;
	 [NonSerialized]
	 private static GameObject GUI_TextTripleBuletCount;
	 [NonSerialized]
	 private static GameObject GUI_TextSelfExplodeTime;
	 [NonSerialized]
	 private static GameObject GUI_TextBumpBuletCount;
	 // =======================================
	 
	public Bullet()
	{
		curBulletType = BULLET_TYPE.BT_TYPICAL;
		// This field is private and not serialized, so every instance starts with this -1 live
		// marker.
		fireButtonRemoveDelay = -1;
	}
	
	public void Awake()
	{
		 bulletBumpWall = Resources.Load("Audio/Bullet/bulletBumpWall") as AudioClip;
		 bulletBumpFloor = Resources.Load("Audio/Bullet/bulletBumpFloor") as AudioClip;
		 bulletBumpRotateBox = Resources.Load("Audio/Bullet/bulletBumpRotateBox") as AudioClip;
		 bulletBumpMetalBox = Resources.Load("Audio/Bullet/bulletBumpMetalBox") as AudioClip;
		 bulletBumpWoodBox = Resources.Load("Audio/Bullet/bulletBumpWoodBox") as AudioClip;
		 bulletBumpRadiationBox = Resources.Load("Audio/Bullet/bulletBumpRadiationBox") as AudioClip;
		 selfExplosion = Resources.Load("Audio/Bullet/selfExplosion") as AudioClip;
		 spikesExplosion = Resources.Load("Audio/Bullet/spikesExplosion") as AudioClip;
		 bulletTeleport = Resources.Load("Audio/Bullet/bulletTeleport") as AudioClip;
		 bombExplosion = Resources.Load("Audio/Bullet/bombExplosion") as AudioClip;
	
		 // Only counted balls register. Awake runs inside Instantiate, so the shared counter and
		 // timestamps are already set when the fire method returns.
		 if(curBulletType != BULLET_TYPE.BT_INITIAL)
		 {
			lastBulletObject = gameObject;
		   Bullet.firedBulletCount = Bullet.firedBulletCount+1;
			Bullet.bulletFiredTime = Time.time;
			creationTime = Time.time;
			
			updateBulletCountGUI();		   
			// Starting the trail at the spawn point makes putCloud wait until the ball has moved.
			lastBullenPoint = transform.position;
		 }
	 }
	 
	public static bool isBulletFired()
	{
	    return !(Bullet.firedBulletCount == 0);
	}
	
	public void OnCollisionEnter(Collision collision)
	{
	    
	    bool bTeleporting = false;
	    
	    // A fireball smashes anything except walls, floor, enemies, teleporters and prizes: it
	    // destroys the hit object and keeps its pre-hit velocity. The hit still falls through to
	    // the bounce count below.
	    if(curBulletType == BULLET_TYPE.BT_FIREBALL 
	    && !(
	    (collision.gameObject.tag == "wall") ||
	    (collision.gameObject.tag == "floor") ||
	    (collision.gameObject.tag == "Enemy") ||
	    (collision.gameObject.tag == "block_teleport") ||
	    (collision.gameObject.tag == "prizes"))
	    )
	     {
	         AudioSource.PlayClipAtPoint(bombExplosion ,transform.position); 
	         
	         TapController tc = (TapController) GameObject.Find("CameraObject").GetComponent(typeof(TapController));
	         tc.StartCoroutine_Auto( tc.CameraShake());
	         
	         Instantiate(fireExplosionObject,collision.gameObject.transform.position,Quaternion.identity);
	         rigidbody.velocity = prevVelocity;
	         Destroy(collision.gameObject);
	     }
	     
	    if(collision.gameObject.tag=="block_teleport")
	    {
	       AudioSource.PlayClipAtPoint(bulletTeleport ,transform.position); 

	        BlockTeleport blockTeleport = (BlockTeleport)collision.gameObject.GetComponent(typeof(BlockTeleport));
	        
	        
	        // put ball to the new place component
	        Ray newPos= new Ray(blockTeleport.teleportToObject.position, prevVelocity);
	        Debug.DrawRay(blockTeleport.teleportToObject.position, prevVelocity, Color.green);   
	        
		 // GetPoint(3) lies 3 units along prevVelocity's direction, because Ray normalizes it, so
		 // the offset does not depend on speed. The ball reappears there and keeps its old
		 // velocity.
		 transform.position = newPos.GetPoint(3);	        
	        
	        rigidbody.velocity = prevVelocity;
	        
	        // Marks this hit as one that does not count toward the bounce limit.
	        bTeleporting = true;
	    }
	    
	    if(collision.gameObject.tag=="prizes")
	    {
	       // A prize is collected without a bounce: the velocity is restored and the hit is not
	       // counted.
	       Prize prize = (Prize)collision.gameObject.GetComponent(typeof(Prize));
	       prize.performParize();
	       
	        rigidbody.velocity = prevVelocity;
	        
	        bTeleporting = true;   
	    } 
	    
	    
	    // Surface sounds chosen by tag. None of these return, so each of these hits also counts as
	    // a bounce.
	    if(collision.gameObject.tag=="wall")
	   AudioSource.PlayClipAtPoint(bulletBumpWall,transform.position); 
	   
	    if(collision.gameObject.tag=="floor")
	   AudioSource.PlayClipAtPoint(bulletBumpFloor,transform.position); 
	   
	    if(collision.gameObject.tag=="rotateBox")
	   AudioSource.PlayClipAtPoint(bulletBumpRotateBox,transform.position); 
	   
	    if(collision.gameObject.tag=="metalBox")
	   AudioSource.PlayClipAtPoint(bulletBumpMetalBox,transform.position); 

	    if(collision.gameObject.tag=="woodBox")
	   AudioSource.PlayClipAtPoint(bulletBumpWoodBox,transform.position); 
	   
	    if(collision.gameObject.tag=="toxicBox")
	   AudioSource.PlayClipAtPoint(bulletBumpRadiationBox,transform.position); 
	   

	   if(collision.gameObject.tag=="block_bulletExplode")
	   {		
		   AudioSource.PlayClipAtPoint(spikesExplosion,transform.position); 
		   this.destroyBullet();
		   // Already destroyed: the bounce limit below must not destroy it a second time.
		   return;
	   }
	   
	   // A live enemy destroys the ball itself (Enemy.OnCollisionEnter), so the bounce limit
	   // below must not destroy it a second time.
	   if(collision.gameObject.tag=="Enemy")
	    return;
	   	   
	   // Example: a ball that bounces off a wall, passes through a teleporter and then hits a box
	   // ends with curHitCount 2.
	   if(!bTeleporting)
	    curHitCount++;
	 
	   // Settings.bulletBumpCount is the bounce limit; at 5, the fifth counted hit destroys the
	   // ball. The BT_INITIAL ball has no limit.
	   if(curBulletType != BULLET_TYPE.BT_INITIAL && curHitCount>=Settings.bulletBumpCount)
	   {
		    AudioSource.PlayClipAtPoint(selfExplosion,transform.position); 
	        destroyBullet();
	   }
	}
	
	// Update is called once per frame
	public void Update ()
	{
		prevVelocity = rigidbody.velocity;
		
		// Once a fireball has gone inert, fireButtonRemoveDelay is no longer -1, so the lifetime
		// check stops firing destroyBullet again. The BT_INITIAL ball has no lifetime.
		if(curBulletType != BULLET_TYPE.BT_INITIAL && Time.time> (creationTime + Settings.bulletLifeTime) && fireButtonRemoveDelay == -1)
		 {
		    AudioSource.PlayClipAtPoint(selfExplosion,transform.position); 
	        destroyBullet();	         
	     }
	     
		// Example: a fireball that goes inert at Time.time 12.7 gets 22, so Update removes it
		// about 9.3 seconds later.
		if(fireButtonRemoveDelay!=-1 && fireButtonRemoveDelay<Time.time)
		{
			Destroy(gameObject);		
		}
	     
		 // Live balls make every enemy within 10 units play tongueAnim each frame; inert fireballs
		 // do not.
		 if(fireButtonRemoveDelay==-1)
		  foreach(Enemy e in Enemy.enemyArr)
	        { 
	            float distance = Vector3.Distance(transform.position,e.transform.position);  
	            
	            if(distance>10)
	            continue;
	            e.tongueAnim();
	         }
	     
	     
	      // Runs for every type. A stopped inert fireball no longer moves, so it leaves no more
	      // clouds.
	      putCloud();
	      updateBulletCountGUI();
	}
	
	public void putCloud()
	{
	 // calculate distance
		float distance = Vector3.Distance(lastBullenPoint,transform.position);
		
		// Clouds are spaced by movement: any frame in which the ball has moved more than 0.01
		// units from the last cloud gets a new one.
		if(distance>0.01f)
		{
			// Random.Range with two int arguments excludes the maximum, so the index runs from 0
			// to Length - 1 and rounding leaves it unchanged.
			int index =  Mathf.RoundToInt(UnityEngine.Random.Range(0, clouds.Length));
			GameObject prefab = clouds[index] as GameObject;
			GameObject g = (GameObject)Instantiate(prefab,transform.position,Quaternion.identity);
			g.transform.Rotate(270,0,0);
			
			lastBullenPoint = transform.position;
		}
	}
	
	public void destroyBullet()
	{
		if(curBulletType == BULLET_TYPE.BT_INITIAL)
		return;
		
	   Instantiate(explosionObject,transform.position,Quaternion.identity);
	   
	   // Cleared for any type, so the HUD falls back to full values even while other balls of a
	   // triple shot are still in flight.
	   lastBulletObject = null;
	         
	   // A fireball's first destruction only makes it inert. It leaves the count, stops moving,
	   // hides its fire, stops its particle emitters and turns its collider into a trigger so that
	   // OnCollisionEnter no longer fires; Update destroys it after the delay.
	   if(curBulletType == BULLET_TYPE.BT_FIREBALL && fireButtonRemoveDelay == -1)
	   {
	       Bullet.firedBulletCount = Bullet.firedBulletCount-1;
	       if(Bullet.firedBulletCount<0)
	          Bullet.firedBulletCount = 0;
	          
	       fireButtonRemoveDelay = (int)Time.time + 10;
		  
		  rigidbody.velocity = new Vector3(0,0,0);

	  	  Transform bulletFire = transform.Find("BulletFire");
				  
	  	  if(bulletFire)
	  		  bulletFire.gameObject.active = false;        
	         
             Transform flames = transform.Find("Flame");
             
            if(flames)
            {   
	           Transform outerCore = flames.Find("OuterCore");
	           if(outerCore!=null)
	           {  
	                ParticleEmitter emitter = (ParticleEmitter)outerCore.gameObject.GetComponent(typeof(ParticleEmitter));
		            emitter.emit = false;
		           }
		           
		           Transform smoke = flames.Find("Smoke");
		           
		           if(smoke)
		           {  
	                ParticleEmitter emitter = (ParticleEmitter)smoke.gameObject.GetComponent(typeof(ParticleEmitter));
		            emitter.emit = false;
		           }
			     }
			     
			   SphereCollider sphereCollider = ((SphereCollider)GetComponent("SphereCollider"));
			   sphereCollider.isTrigger = true; 
		
	   }
	   else
	   {
		   // A fireball reaching this branch was already counted out when it went inert, so the
		   // call only destroys the object.
		   if(curBulletType != BULLET_TYPE.BT_FIREBALL)
	       Bullet.firedBulletCount = Bullet.firedBulletCount-1;
	       
	       if(Bullet.firedBulletCount<0)
	          Bullet.firedBulletCount = 0;
	          
	       updateBulletCountGUI();
	       
	       Destroy(gameObject);
	   }
	 }
	      
	/// <summary>
	/// Spends one normal shot and returns true. It returns false when a ball is still in flight,
	/// when the level is complete, or when the stock is 0; only the last case refreshes the HUD.
	/// The other two process methods follow the same pattern with their own stocks.
	/// </summary>
	public static bool processBulletCount()
	{
		if(isBulletFired() || Settings.isLevelComplete)
		    return false;    
		    
		bool bRet = false;      
		              
	   // ok decrement the count 
	   if(Settings.bulletCount>0)
	 	 {
	       Settings.bulletCount = Settings.bulletCount-1;
		   bRet = true;     
	 	 }
	       
	   updateBulletCountGUI();      
	   return bRet;
	}
	
	public static bool processFireBulletCount()
	{
		if(isBulletFired() || Settings.isLevelComplete)
		    return false;    
		    
		bool bRet = false;      
		              
	   // ok decrement the count 
	   if(Settings.fireBulletCount>0)
	 	 {
	       Settings.fireBulletCount = Settings.fireBulletCount-1;
		   bRet = true;     
	 	 }
	       
	   updateBulletCountGUI();      
	   return bRet;
	}
	   
	public static bool processTripleBulletCount()
	{
		if(isBulletFired() || Settings.isLevelComplete)
		    return false;    
		    
		bool bRet = false;      
		              
	   // ok decrement the count 
	   if(Settings.tripleBulletCount>0)
	 	 {
	       Settings.tripleBulletCount = Settings.tripleBulletCount-1;
		   bRet = true;     
	 	 }
	       
	   updateBulletCountGUI();      
	   return bRet;
	}
	
	/// <summary>
	/// Finds the HUD objects by name and caches them in statics. Unity's bool test is false for
	/// destroyed objects, so after a scene change the stale references are looked up again.
	/// </summary>
	public static void populateObjects()
	{
                 if(!GUI_TextBuletCount)
			    GUI_TextBuletCount = GameObject.Find("GUI_TextBuletCount");
                if(!GUI_TextFireBuletCount)
			    GUI_TextFireBuletCount = GameObject.Find("GUI_TextFireBuletCount");
                if(!GUI_TextTripleBuletCount)
			    GUI_TextTripleBuletCount = GameObject.Find("GUI_TextTripleBuletCount");
                if(!GUI_TextSelfExplodeTime)
			    GUI_TextSelfExplodeTime = GameObject.Find("GUI_TextSelfExplodeTime");
                if(!GUI_TextBumpBuletCount)
			    GUI_TextBumpBuletCount = GameObject.Find("GUI_TextBumpBuletCount");
			    
		GameObject g = null;
                if(!fireBallButton)
		{
			g = GameObject.Find("GUI_FireBallButton");
			if(g)
			 fireBallButton = g.guiTexture;
		}
		
                if(!tripleBallButton)
		{
			g = GameObject.Find("GUI_Fire3Bullet");
			if(g)
			 tripleBallButton = g.guiTexture;
		}
	}
	
	/// <summary>
	/// Expects every HUD object to have been found. Example: lifetime 10, a ball created at 3.0 and
	/// Time.time 7.6 give 5.4, shown as 5; a bounce limit of 5 with 2 hits shows 3.
	/// </summary>
	public static void updateBulletCountGUI()
	{	
	        populateObjects();

       		GUI_TextBuletCount.guiText.text = "" +Settings.bulletCount;
       		GUI_TextFireBuletCount.guiText.text =  "" +Settings.fireBulletCount;
       		GUI_TextTripleBuletCount.guiText.text = "" +Settings.tripleBulletCount;
       
       		if(isBulletFired() && lastBulletObject!=null)
       		{
       			   Bullet b  = (Bullet)lastBulletObject.GetComponent(typeof(Bullet));
       			   float timeLeft = b.creationTime + Settings.bulletLifeTime - Time.time;
       			   GUI_TextSelfExplodeTime.guiText.text = "" + Mathf.Round(timeLeft);
       			   GUI_TextBumpBuletCount.guiText.text = "" + (Settings.bulletBumpCount - b.curHitCount) ;
       		}
       		else
       		{
       		 	GUI_TextSelfExplodeTime.guiText.text = "" + Settings.bulletLifeTime;
       		 	GUI_TextBumpBuletCount.guiText.text = "" + Settings.bulletBumpCount ;
       		}

       		// Each button is enabled only while its stock is above 0.
       		fireBallButton.enabled = Settings.fireBulletCount>0;
       		tripleBallButton.enabled = Settings.tripleBulletCount>0;
	}
	    
	/// <summary>
	/// The new ball's Awake counts it during Instantiate, and a force of 2000 along
	/// fireFrom.forward launches it.
	/// </summary>
	public static void fireBullet(GameObject bulletPrefab , Transform fireFrom)
	{
	     if(processBulletCount())
	  	 {
		   lastBulletObjectType = BULLET_TYPE.BT_TYPICAL;
	       GameObject g = (GameObject)Instantiate(bulletPrefab,fireFrom.position,Quaternion.identity);
	       g.rigidbody.AddForce(fireFrom.forward * 2000);
	
	       AudioClip sound = Resources.Load("Audio/Bullet/fireTypicalSound") as AudioClip;
	       AudioSource.PlayClipAtPoint(sound ,fireFrom.position);       
	  	 }     
	}
	
	public static void fireFireBullet(GameObject fierBulletPrefab , Transform fireFrom)
	{
	     if(processFireBulletCount())
	  	 {
		   lastBulletObjectType = BULLET_TYPE.BT_FIREBALL;
	       GameObject g = (GameObject)Instantiate(fierBulletPrefab,fireFrom.position,Quaternion.identity);
	       g.rigidbody.AddForce(fireFrom.forward * 2000);
	   
	       AudioClip sound = Resources.Load("Audio/Bullet/fireFireball") as AudioClip;
	       AudioSource.PlayClipAtPoint(sound ,fireFrom.position);       
	  	 }     
	}
	    
	public static void fireTripleBullet(GameObject bulletPrefab , Transform fireFrom)
	{
	     if(processTripleBulletCount())
	  	 {
		   lastBulletObjectType = BULLET_TYPE.BT_3BALL;
	       GameObject g1 = (GameObject)Instantiate(bulletPrefab,fireFrom.position,Quaternion.identity);
	       g1.rigidbody.AddForce(fireFrom.forward * 2000);
	       // fireFrom is turned only for the duration of this call: +20 degrees about world up for
	       // the second ball, back and a further -20 for the third, then +20 again. Its rotation
	       // ends where it started, and the balls leave at 0, +20 and -20 degrees.
	       fireFrom.RotateAround(fireFrom.position, Vector3.up, 20);
	
	       GameObject g2 = (GameObject)Instantiate(bulletPrefab,fireFrom.position,Quaternion.identity);
	       // All three balls spawn at the same point, so each pair is set to ignore collisions
	       // with each other.
	       Physics.IgnoreCollision(g1.collider, g2.collider);
	       g2.rigidbody.AddForce(fireFrom.forward * 2000);
	       fireFrom.RotateAround(fireFrom.position, Vector3.up, -20);
	       
	       fireFrom.RotateAround(fireFrom.position, Vector3.up, -20);
	       
	       
	       GameObject g3  = (GameObject)Instantiate(bulletPrefab,fireFrom.position,Quaternion.identity);
	       Physics.IgnoreCollision(g1.collider, g3.collider);
	       Physics.IgnoreCollision(g3.collider, g2.collider);
	       
	       g3.rigidbody.AddForce(fireFrom.forward * 2000);
	       fireFrom.RotateAround(fireFrom.position, Vector3.up, 20);
	       
	       
	       AudioClip sound = Resources.Load("Audio/Bullet/fireTripleSound") as AudioClip;
	       AudioSource.PlayClipAtPoint(sound ,fireFrom.position);       
		}       
	}
    
}
