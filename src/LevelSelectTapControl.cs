/*
 * Drives the level-select screen. Awake removes objects left over from the additively loaded menu
 * and caches scene objects. Each frame, Update sets which purchase buttons show, then turns one
 * finished touch or mouse release into a raycast whose hit tag picks an action. Picking an
 * unlocked level locks input, and startLevel loads that level after a short delay. The arrows step
 * curPageIndex and play the slide clip from that page's point. Purchase flags live in PlayerPrefs
 * under lower-cased keys, so the writer and the reader must both lower-case them.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
public class LevelSelectTapControl : MonoBehaviour
{
	public GUITexture loadingGUI;

	private GameObject allHolders;

	/// <summary>
	/// Number of pages; curPageIndex runs from 0 to pageCount - 1, so six pages give indices 0 to
	/// 5.
	/// </summary>
	private int pageCount;

	private int curPageIndex;

	/// <summary>
	/// Set once a level is picked so that no further taps are handled while startLevel waits;
	/// nothing in this class clears it, because the scene is replaced.
	/// </summary>
	private bool isLockControls;

	private AudioClip moveSound;

	private GameObject leftButton;

	private GameObject rightButton;

	private GameObject buttonUpgrade;

	private GameObject buttonUnlock;

	public LevelSelectTapControl()
	{
		this.pageCount = 6;
	}

	public virtual void Awake()
	{
		Settings.applyQuality();
		this.buttonUpgrade = GameObject.Find("buttonUpgrade");
		this.buttonUnlock = GameObject.Find("UnlockAllLevels");
		this.allHolders = GameObject.Find("allHolders");
		this.moveSound = (AudioClip)Resources.Load("Audio/GameField/levelSelectMove");
		// The menu root and the loading overlay can still exist because the main menu loads this
		// scene additively; destroying them leaves only this screen.
		GameObject curObj = GameObject.Find("mainMenu");
		if (curObj)
			Destroy(curObj);
		curObj = GameObject.Find("Loading(Clone)");
		print(curObj);
		if (curObj)
			Destroy(curObj);
		this.leftButton = GameObject.Find("leftButton");
		this.rightButton = GameObject.Find("rightButton");
	}

	/// <summary>
	/// Marks the purchased product as owned under its lower-cased id; Update reads that flag on the next
	/// frame.
	/// </summary>
	public virtual void OnPurchasedNotifiction(string prodID)
	{
		Debug.Log("LevelSelectTapControl; OnPurchasedNotifiction; prodID: " + prodID);
		PlayerPrefs.SetInt(prodID.ToLower(), 1);
	}

	public virtual void Update()
	{
		if (this.isLockControls)
		{
			return;
		}
		if (GlobalSettingObject.GetGlobalSettingObject().isEnableInApp)
		{
			// The upgrade button shows only while the game is neither unlocked by purchase nor a
			// paid build. After that, the unlock-all button takes its place until levelsPass
			// reaches 100.
			if (PlayerPrefs.GetInt(ExternalFunctions.getFullName("unlockGame").ToLower()) != 1 && !GlobalSettingObject.GetGlobalSettingObject().isPaid)
			{
				this.buttonUpgrade.active = true;
				this.buttonUnlock.active = false;
			}
			else
			{
				this.buttonUpgrade.active = false;
				if (Settings.levelsPass != 100)
				{
					this.buttonUnlock.active = true;
				}
				else
				{
					this.buttonUnlock.active = false;
				}
				// Once the unlock-all flag is stored, levelsPass jumps to 100, is saved, and the
				// scene loads again so it is built with the new value. The levelsPass != 100 test
				// stops this from repeating every frame.
				if (PlayerPrefs.GetInt(ExternalFunctions.getFullName("unlockAllLevels").ToLower()) == 1 && Settings.levelsPass != 100)
				{
					Settings.levelsPass = 100;
					Save.SaveGame();
					Instantiate(this.loadingGUI, new Vector3(0.5f, 0.5f, 0), Quaternion.identity);
					Application.LoadLevel("levelSelect");
				}
			}
		}
		else
		{
			this.buttonUpgrade.active = false;
			this.buttonUnlock.active = false;
		}
		bool isTouchEnded = false;
		int touchCount = Input.touchCount;
		Vector3 touchPosition = Vector3.zero;
		// A mouse release counts as one touch so that clicks follow the touch path; when both
		// happen in one frame, the mouse position is used.
		if (Input.GetMouseButtonUp(0))
		{
			touchCount = 1;
		}
		if (touchCount == 1)
		{
			if (!Input.GetMouseButtonUp(0))
			{
				Touch touch = Input.GetTouch(0);
				isTouchEnded = touch.phase == TouchPhase.Ended;
				touchPosition = new Vector3(touch.position.x, touch.position.y);
			}
			else
			{
				isTouchEnded = true;
				touchPosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y);
			}
			// Only the frame in which a touch ends or the button is released does anything, so
			// holding a finger down has no effect.
			if (isTouchEnded)
			{
				Ray ray = Camera.main.ScreenPointToRay(touchPosition);
				Debug.DrawRay(ray.origin, ray.direction * 10, Color.green);
				RaycastHit raycastHit;
				if (Physics.Raycast(ray, out raycastHit))
				{
					// These tag tests are separate ifs rather than else-if, but a collider carries
					// one tag, so at most one action runs per tap.
					if (raycastHit.collider.gameObject.tag == "levelSelect_holder")
					{
						LevelHolder levelHolder = (LevelHolder)raycastHit.collider.gameObject.GetComponent(typeof(LevelHolder));
						if (!levelHolder.isLocked)
						{
							Settings.curLevel = levelHolder.curLevelIndex;
							AudioClip clip = (AudioClip)Resources.Load("Audio/GameField/click");
							AudioSource.PlayClipAtPoint(clip, this.transform.position);
							// Locking before the coroutine starts keeps taps during the 0.3 s wait
							// from starting a second load or a page move.
							this.isLockControls = true;
							StartCoroutine(this.startLevel(levelHolder.curLevelIndex));
						}
					}
					if (raycastHit.collider.gameObject.tag == "levelSelect_Right" && this.curPageIndex < this.pageCount - 1)
					{
						this.curPageIndex++;
						AudioSource.PlayClipAtPoint(this.moveSound, this.transform.position);
						this.allHolders.animation["levelSelect_Slide"].speed = 1;
						// Each page owns 0.5 s of the slide clip. Moving right to page n starts
						// just past page n - 1 at normal speed; for example, going from page 1 to
						// 2 sets the time to 0.51.
						this.allHolders.animation["levelSelect_Slide"].time = (this.curPageIndex - 1) * 0.5f + 0.01f;
						this.allHolders.animation.Play("levelSelect_Slide");
					}
					if (raycastHit.collider.gameObject.tag == "levelSelect_Left" && this.curPageIndex >= 1)
					{
						this.curPageIndex--;
						AudioSource.PlayClipAtPoint(this.moveSound, this.transform.position);
						this.allHolders.animation["levelSelect_Slide"].speed = -1;
						// Moving left to page n starts just before page n + 1 and plays backwards;
						// for example, going from page 2 to 1 sets the time to 0.99.
						this.allHolders.animation["levelSelect_Slide"].time = (this.curPageIndex + 1) * 0.5f - 0.01f;
						this.allHolders.animation.Play("levelSelect_Slide");
					}
					if (raycastHit.collider.gameObject.tag == "levelSelect_Back")
					{
						Instantiate(this.loadingGUI, new Vector3(0.5f, 0.5f, 0), Quaternion.identity);
						Application.LoadLevel("mainMenu");
					}
					if (raycastHit.collider.gameObject.tag == "levelComplete_Upgrade")
					{
						// Both purchase taps only request the item. The stored flag that Update
						// checks is written by OnPurchasedNotifiction.
						ExternalFunctions.BuyItem(ExternalFunctions.getFullName("unlockGame"));
					}
					if (raycastHit.collider.gameObject.tag == "levelSelect_UnlockAllLevels")
					{
						ExternalFunctions.BuyItem(ExternalFunctions.getFullName("unlockAllLevels"));
					}
				}
			}
		}
		// Each arrow shows only where a move is possible, using the same bounds as the checks
		// above.
		this.rightButton.renderer.enabled = (this.curPageIndex < this.pageCount - 1);
		this.leftButton.renderer.enabled = (this.curPageIndex >= 1);
	}

	public virtual IEnumerator startLevel(int levelIndex)
	{
		// After 0.3 s this loads the scene "Level" plus the index; for example, index 3 loads
		// "Level3". The loading overlay appears only after the wait.
		yield return new WaitForSeconds(0.3f);
		Instantiate(this.loadingGUI, new Vector3(0.5f, 0.5f, 0), Quaternion.identity);
		Application.LoadLevel("Level" + levelIndex);
	}

	public virtual void Main()
	{
	}
}
