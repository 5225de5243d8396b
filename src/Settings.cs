/*
 * Holds static game state shared across scenes (ammo counts, level progress, current level, flags)
 * and drives level restart and completion. Awake syncs progress through Save. The coroutines reset
 * per-level state through celanUpStaticObjects before loading a scene, and completion also
 * advances and saves levelsPass. The remaining helpers start menu music and pick a quality level
 * from screen density.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Settings : MonoBehaviour
{

	[System.NonSerialized]
	public static int bulletCount = 100;
	[System.NonSerialized]
	public static int fireBulletCount = 100;
	[System.NonSerialized]
	public static int tripleBulletCount = 100;
	[System.NonSerialized]
	public static int bulletBumpCount = 5;
	[System.NonSerialized]
	public static int bulletLifeTime = 5;
	[System.NonSerialized]
	public static int prizesCount;
	[System.NonSerialized]
	public static int levelsPass;
	[System.NonSerialized]
	public static int curLevel;
	[System.NonSerialized]
	public static int totalScore;
	[System.NonSerialized]
	public static int expressVersionLevelCount = 100;
	[System.NonSerialized]
	public static bool isLevelComplete;
	[System.NonSerialized]
	public static bool isMouseControl;
	[System.NonSerialized]
	public static bool isMusicPlay;
	[System.NonSerialized]
	public static bool isNeedForceToBuy;

	public virtual void Awake ()
	{
		// Loading and then saving writes back the clamped value, so a fresh install stores level
		// 1.
		Save.LoadGame ();

		Save.SaveGame ();
	}

	public static IEnumerator processRestartLevel ()
	{
		// Runs as a coroutine, so a caller must start it. After a short delay it clears static
		// state and reloads the scene named after curLevel.
		yield return new WaitForSeconds (0.3f);
		celanUpStaticObjects ();
		Instantiate (Resources.Load ("Loading"), new Vector3 (0.5f, 0.5f, 0), Quaternion.identity);	
		Application.LoadLevel ("Level" + curLevel);
	}

	public static IEnumerator processLevelCompelte ()
	{
		isLevelComplete = true;
	
		heroAnimation tmpHeroAnimation = (heroAnimation)GameObject.Find ("Hero_Animation").GetComponent (typeof(heroAnimation));
		tmpHeroAnimation.playDanceAnimation ();
		AudioClip levelComplete = (AudioClip)Resources.Load ("Audio/levelComplete");
		AudioSource.PlayClipAtPoint (levelComplete, tmpHeroAnimation.transform.position);
		// Leaves seven seconds for the dance and sound before any ads or scene change.
		yield return new WaitForSeconds (7);

		if (PlayerPrefs.GetInt (ExternalFunctions.getFullName ("unlockGame").ToLower ()) != 1 && !GlobalSettingObject.GetGlobalSettingObject ().isPaid) {
			ExternalFunctions.ShowChartBoost ();
			ExternalFunctions.ShowAds (2);
		}
		Instantiate (Resources.Load ("Loading"), new Vector3 (0.5f, 0.5f, 0), Quaternion.identity);
		celanUpStaticObjects ();
		if (Application.CanStreamedLevelBeLoaded ("Level" + (curLevel + 1))) {

			// Progress grows only when the furthest unlocked level is won: curLevel 5 with
			// levelsPass 5 gives 7. Without an unlock or payment it is capped, so 99 becomes 101
			// and then 100.
			if (curLevel == levelsPass) {
				levelsPass = levelsPass + 2;
				if (PlayerPrefs.GetInt (ExternalFunctions.getFullName ("unlockGame").ToLower ()) != 1 && levelsPass >= expressVersionLevelCount && !GlobalSettingObject.GetGlobalSettingObject ().isPaid) {
					levelsPass = expressVersionLevelCount;
				}
				Save.SaveGame ();
			}


			Application.LoadLevel ("LevelComplete");
		 } else {
			Application.LoadLevel ("mainMenu");
		}	
	} 

	/// <summary>
	/// Resets state that would otherwise carry into the next level: the fired bullet count, the
	/// enemy list and the completion flag.
	/// </summary>
	public static void celanUpStaticObjects ()
	{
		print ("cleanup");
		Bullet.firedBulletCount = 0;
		Enemy.enemyArr = new UnityScript.Lang.Array ();
		isLevelComplete = false;
			
	} 



	public static void celanStatistics ()
	{
		bulletCount = 0;
		fireBulletCount = 0;
		tripleBulletCount = 0;
		prizesCount = 0;

	
	}

	public static void playMenuBGMusic ()
	{
		GameObject backGroundMusic = GameObject.Find ("backGroundMusic");
		// The object is found by name, so calls made while it exists don't start a second track.
		if (!backGroundMusic) {
			backGroundMusic = new GameObject ();
			backGroundMusic.name = "backGroundMusic";
			backGroundMusic.AddComponent (typeof(AudioSource));
			AudioSource backGroundMusicSource = (AudioSource)backGroundMusic.GetComponent (typeof(AudioSource));
	
			AudioClip backGroundMusicMenu = (AudioClip)Resources.Load ("Audio/music/iStock_000011193071Wav44100");
			backGroundMusicSource.audio.clip = backGroundMusicMenu;

			backGroundMusicSource.loop = true;
	
			backGroundMusicSource.Play ();
	

		}
	}
	public static iPhoneGeneration getDeviceType ()
	{
		// Screens up to 200 dpi count as the older phone, so applyQuality picks Beautiful above
		// 200 dpi and Good otherwise.
		return Screen.dpi <= 200 ? iPhoneGeneration.iPhone3GS : iPhoneGeneration.iPhone4;
	} 

	public static void applyQuality ()
	{
		if (getDeviceType () == iPhoneGeneration.iPad1Gen || getDeviceType () == iPhoneGeneration.iPad2Gen || getDeviceType () == iPhoneGeneration.iPhone4) {
			QualitySettings.currentLevel = QualityLevel.Beautiful;

		} else {
			QualitySettings.currentLevel = QualityLevel.Good;
		}
	}

	public virtual void Update ()
	{
	} 

}
