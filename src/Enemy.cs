/*
 * Runs one enemy's idle head animations, its sleep cycle, a dance and its death, using the sprite
 * and audio source on its "EnemyAnimation" child. Start registers the enemy in the static enemyArr
 * and arms the head and sleep timers. Each frame, Update fires any timer whose time has passed,
 * and -1 means the timer is off. Each handler re-arms or clears timers, so the enemy cycles from
 * idle to sleep (with wake and move timers running) and back to idle. A bullet hit calls dieAnim,
 * which stops every timer and starts the level-complete routine once every registered enemy is
 * dead.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour {
		public GUITexture	loadingGUI;
	
		private SuperSprite          tmpAnimationObject; 
		private AudioSource					 tmpAnimationAudioSource;
		
		private SuperSpriteAnim			 idleAnimation;
		
		
		/// <summary>
		/// Absolute Time.time deadlines; -1 disables a timer, and every handler below sets or
		/// clears these to switch phases.
		/// </summary>
		private float			headNextPlayTime = -1;
		private float			sleepNextPlayTime = -1;
		private float			sleepMoveNextPlayTime = -1;
		private float			sleepWakeNextPlayTime = -1;
	
		private ENEMY_STATE currEnemyState = ENEMY_STATE.ES_IDE;
		
		
		
		private AudioClip	enemySleep;
		private AudioClip	enemyDie;
		private AudioClip	enemyWike;
		private AudioClip	enemyHead;
		private AudioClip	enemyTongue;
	
		// We need to declare an enemy list because we'll need to check if all enemies are killed to end the level
		[System.NonSerialized]
		public static UnityScript.Lang.Array enemyArr = new UnityScript.Lang.Array();
	
		
    // Called before Update(), good place to init stuff.
    public void Start () {
				// Add enemy to enemies list to check if all are killed
				enemyArr.Push(this);
	
				// Load enemy sounds
				enemySleep = (AudioClip)Resources.Load("Audio/Enemy/enemySleep");
				enemyDie = (AudioClip)Resources.Load("Audio/Enemy/enemyDie");
				enemyWike = (AudioClip)Resources.Load("Audio/Enemy/enemyWike");
				enemyHead = (AudioClip)Resources.Load("Audio/Enemy/enemyHead");
				enemyTongue = (AudioClip)Resources.Load("Audio/Enemy/enemyTongue");
				
				
				// The sprite and its audio source both live on the child "EnemyAnimation", so
				// every sound and animation below goes through these two cached references.
				tmpAnimationObject = (SuperSprite)transform.Find("EnemyAnimation").gameObject.GetComponent(typeof(SuperSprite));
				tmpAnimationAudioSource = transform.Find("EnemyAnimation").gameObject.audio;
				
				// idleAnimation is the reference animation the Update gates compare against; it
				// changes to "sleep_idle" while asleep.
				idleAnimation = tmpAnimationObject.GetAnim("idle");	
				
				// Both timers read Time.time, so at Time.time 5 the head plays between 15 and 25
				// and sleep starts between 65 and 125.
				headAnim_PrepareNext();
				sleepAnim_PrepareSleep();
    }
		
		public void OnCollisionEnter ( Collision collision) {
				 // The state check makes a death happen once, so a second bullet arriving before
				 // the collider shrinks does not replay it.
				 if ( currEnemyState != ENEMY_STATE.ES_DIE && collision.gameObject.tag == "bullet" ) {
						 Bullet tmpBullet = (Bullet)collision.gameObject.GetComponent(typeof(Bullet));
						tmpBullet.destroyBullet();
						dieAnim();
				 }
		}
    
    public void Update () {
				if( headNextPlayTime != -1 &&  headNextPlayTime < Time.time)
						headAnim_Play();	
				
				// Sleep, wake and move wait until the current animation is idleAnimation, so they
				// never cut into a running head, tongue or transition animation.
				if ( sleepNextPlayTime != -1 && sleepNextPlayTime < Time.time && tmpAnimationObject.GetCurAnim() == idleAnimation)
						sleepAnim_Play();	

						
				if ( sleepWakeNextPlayTime != -1 && sleepWakeNextPlayTime < Time.time && tmpAnimationObject.GetCurAnim() == idleAnimation)
						sleepAnim_Wake();	

				if ( sleepMoveNextPlayTime != -1 && sleepMoveNextPlayTime < Time.time && tmpAnimationObject.GetCurAnim() == idleAnimation)
						sleepAnim_Move();	
   
    }
		
		
		
		public void headAnim_PrepareNext () {
			headNextPlayTime = Time.time + Random.Range(10.0f, 20.0f);
		}
		
		public void headAnim_Play () {
			tmpAnimationAudioSource.clip = enemyHead;
			tmpAnimationAudioSource.loop = false;
			tmpAnimationAudioSource.Play();
			
			tmpAnimationObject.DoAnim("head");
			headAnim_PrepareNext();
		}
		
		
		public void sleepAnim_PrepareSleep () {
			sleepNextPlayTime = Time.time + Random.Range(60.0f, 120.0f);
		}
		public void sleepAnim_PrepareWake () {
			sleepWakeNextPlayTime = Time.time + Random.Range(10.0f, 20.0f);
		}
		
		public void sleepAnim_PrepareMove () {
			sleepMoveNextPlayTime = Time.time + Random.Range(1.0f, 5.0f);
		}
		
		public void sleepAnim_Play () {
			tmpAnimationAudioSource.clip = enemySleep;
			tmpAnimationAudioSource.loop = true;
			tmpAnimationAudioSource.Play();
			
			// Switching idleAnimation to "sleep_idle" means the wake and move gates in Update, and
			// tongueAnim, now match only the sleeping loop.
			idleAnimation = tmpAnimationObject.GetAnim("sleep_idle");	
			tmpAnimationObject.defaultAnim = 7;
			tmpAnimationObject.DoAnim("sleep_start");
			
			sleepNextPlayTime = -1;
			// Clearing the head timer keeps head animations out of the sleep phase, and clearing
			// the sleep timer stops sleep from retriggering until sleepAnim_Wake re-arms it.
			headNextPlayTime = -1;
			

			
			
			
			sleepAnim_PrepareWake();
			// While asleep, the enemy fidgets every 1 to 5 seconds until the 10 to 20 second wake
			// timer fires.
			sleepAnim_PrepareMove();
		}
		
		
		public void sleepAnim_Wake () {
			tmpAnimationAudioSource.Stop();
			tmpAnimationAudioSource.clip = enemyWike;
			tmpAnimationAudioSource.loop = false;
			tmpAnimationAudioSource.Play();
			
			
			tmpAnimationObject.defaultAnim = 5;
			tmpAnimationObject.DoAnim("sleep_end");
			
			sleepWakeNextPlayTime = -1;
			sleepMoveNextPlayTime = -1;
			
			// Restoring the normal idle reference and re-arming the head and sleep timers returns
			// the enemy to the awake cycle.
			idleAnimation = tmpAnimationObject.GetAnim("idle");	
			
			headAnim_PrepareNext();
			sleepAnim_PrepareSleep();
		}
		
		public void sleepAnim_Move(){
			// A float in [1,2) gives about even odds, so 1.7 plays "sleep_forward" and 1.2 plays
			// "sleep_back".
			float randMove = Random.Range(1.0f, 2.0f);
			if (randMove >= 1.5f)
				tmpAnimationObject.DoAnim("sleep_forward");
			else
				tmpAnimationObject.DoAnim("sleep_back");
				
				 sleepAnim_PrepareMove();
		}
		
		public void dieAnim () {
			tmpAnimationAudioSource.clip = enemyDie;
			tmpAnimationAudioSource.loop = false;
			tmpAnimationAudioSource.Play();
			
			headNextPlayTime = -1;
			sleepNextPlayTime = -1;
			sleepWakeNextPlayTime = -1;
			sleepMoveNextPlayTime = -1;
			
			tmpAnimationObject.DoAnim("die");
	
			currEnemyState = ENEMY_STATE.ES_DIE;
			
			// Remove the collider from the enemy
			BoxCollider boxCol  = (BoxCollider)gameObject.GetComponent(typeof(BoxCollider));
       // A zero-size box leaves the enemy in place but nothing can collide with it any more.
       boxCol.size = new Vector3(0,0,0);
			
			// Is all enemies were killded lets process level complete
			bool isAllDeads = 	true;
			// enemyArr is static and shared by every enemy, so this scan sees all enemies that
			// have run Start, and level complete starts only when every one is in ES_DIE.
			foreach(Enemy enemy in enemyArr){
					if( enemy.currEnemyState != ENEMY_STATE.ES_DIE)
							isAllDeads = false;
			}
			
			if ( isAllDeads ) {
					StartCoroutine( Settings.processLevelCompelte() );
			}
		}
		
		
		public void danceAnim () {
			if( currEnemyState != ENEMY_STATE.ES_DIE){
				// These timers are cleared so no head or sleep animation overrides the dance
				// steps, and dance_sequancesAnim re-arms the head and sleep timers at its end.
				headNextPlayTime = -1;
				sleepNextPlayTime = -1;
				sleepWakeNextPlayTime = -1;
				
				//Start the dance 
				StartCoroutine(dance_sequancesAnim());
			}
		}
		
		/// <summary>
		/// Plays 19 timed steps lasting 18.8 seconds in total, made of sixteen 1-second waits plus
		/// 0.8, 1.2 and 0.8. After every wait it stops at once if the enemy has died, which also
		/// leaves the timers cleared.
		/// </summary>
		public IEnumerator dance_sequancesAnim(){
 				yield return new WaitForSeconds(1);
				if(currEnemyState == ENEMY_STATE.ES_DIE) yield break;	
 				tmpAnimationObject.DoAnim("dance_1leg");
				
 				yield return new WaitForSeconds(1);
				if(currEnemyState == ENEMY_STATE.ES_DIE) yield break;
 				tmpAnimationObject.DoAnim("dance_left");
				
 				yield return new WaitForSeconds(1);	
				if(currEnemyState == ENEMY_STATE.ES_DIE) yield break;
 				tmpAnimationObject.DoAnim("dance_1leg");
				
 				yield return new WaitForSeconds(1);
				if(currEnemyState == ENEMY_STATE.ES_DIE) yield break;
 				tmpAnimationObject.DoAnim("dance_1leg");
				
 				yield return new WaitForSeconds(1);
				if(currEnemyState == ENEMY_STATE.ES_DIE) yield break;
 				tmpAnimationObject.DoAnim("dance_right");
				
 				yield return new WaitForSeconds(1);
				if(currEnemyState == ENEMY_STATE.ES_DIE) yield break;
 				tmpAnimationObject.DoAnim("dance_1leg");
				
 				yield return new WaitForSeconds(1);
				if(currEnemyState == ENEMY_STATE.ES_DIE) yield break;
 				tmpAnimationObject.DoAnim("dance_1leg");
				
 				yield return new WaitForSeconds(1);
				if(currEnemyState == ENEMY_STATE.ES_DIE) yield break;
 				tmpAnimationObject.DoAnim("dance_center");
				
 				yield return new WaitForSeconds(1);
				if(currEnemyState == ENEMY_STATE.ES_DIE) yield break;
 				tmpAnimationObject.DoAnim("dance_1leg");
				
 				yield return new WaitForSeconds(1);
				if(currEnemyState == ENEMY_STATE.ES_DIE) yield break;
 				tmpAnimationObject.DoAnim("dance_left");
				
 				yield return new WaitForSeconds(0.8f);
				if(currEnemyState == ENEMY_STATE.ES_DIE) yield break;
 				tmpAnimationObject.DoAnim("dance_1leg");
				
 				yield return new WaitForSeconds(1);
				if(currEnemyState == ENEMY_STATE.ES_DIE) yield break;
 				tmpAnimationObject.DoAnim("dance_1leg");
				
 				yield return new WaitForSeconds(1);
				if(currEnemyState == ENEMY_STATE.ES_DIE) yield break;
 				tmpAnimationObject.DoAnim("dance_right");
				
 				yield return new WaitForSeconds(1);
				if(currEnemyState == ENEMY_STATE.ES_DIE) yield break;
 				tmpAnimationObject.DoAnim("dance_1leg");
				
 				yield return new WaitForSeconds(1);
				if(currEnemyState == ENEMY_STATE.ES_DIE) yield break;
 				tmpAnimationObject.DoAnim("dance_1leg");
				
 				yield return new WaitForSeconds(1.2f);
				if(currEnemyState == ENEMY_STATE.ES_DIE) yield break;
 				tmpAnimationObject.DoAnim("dance_center");
				
 				yield return new WaitForSeconds(1);
				if(currEnemyState == ENEMY_STATE.ES_DIE) yield break;
 				tmpAnimationObject.DoAnim("dance_1leg");
				
 				yield return new WaitForSeconds(1);
				if(currEnemyState == ENEMY_STATE.ES_DIE) yield break;
 				tmpAnimationObject.DoAnim("dance_left");
				
 				yield return new WaitForSeconds(0.8f);
				if(currEnemyState == ENEMY_STATE.ES_DIE) yield break;
 				tmpAnimationObject.DoAnim("dance_1leg");
				
				headAnim_PrepareNext();
				sleepAnim_PrepareSleep();
				
				// Runs only when the whole sequence completed without a death.
				Settings.isMusicPlay=false;
		}

		public void tongueAnim () {
			// The tongue plays only when the enemy is alive and showing its current idle
			// animation, so it is skipped during other animations.
			if(currEnemyState == ENEMY_STATE.ES_IDE && tmpAnimationObject.GetCurAnim() == idleAnimation){
					tmpAnimationAudioSource.clip = enemyTongue;
					tmpAnimationAudioSource.loop = false;
					tmpAnimationAudioSource.Play();
			
					tmpAnimationObject.DoAnim("tongue");
			}
		}
    
    public void Main () {
        
    }
    
}
