/*
 * Shows and hides the in-game pause overlay and handles its buttons. showPauseMenu and
 * hidPauseMenu are static and use static GUITexture references that Start fills from the scene, so
 * Start must run before either is called. Showing saves Time.timeScale, sets it to zero and pauses
 * audio; hiding restores both. While the game is paused, Update reads one ending touch. Main menu
 * always responds, restart responds only when the player has no balls of any kind, and continue
 * responds otherwise.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
public class PauseMenu : MonoBehaviour
{
	[NonSerialized]
	public static float savedTimeScale;

	[NonSerialized]
	public static bool isGamePaused;

	[NonSerialized]
	private static GUITexture continueButton;

	[NonSerialized]
	private static GUITexture restartButton;

	[NonSerialized]
	private static GUITexture mainMenuButton;

	[NonSerialized]
	private static GUITexture GUI_PauseMenu_textFiled;

	[NonSerialized]
	private static GUITexture GUI_PauseMenu_textPause;

	public GUITexture loadingGUI;

	public PauseMenu()
	{
	}

	public virtual void Start()
	{
		// Reset here because static fields keep their values across scene loads.
		isGamePaused = false;
		GameObject gameObject = GameObject.Find("GUI_PauseMenu_Continue");
		if (gameObject)
		{
			PauseMenu.continueButton = gameObject.guiTexture;
		}
		gameObject = GameObject.Find("GUI_PauseMenu_MainMenu");
		if (gameObject)
		{
			PauseMenu.mainMenuButton = gameObject.guiTexture;
		}
		gameObject = GameObject.Find("GUI_PauseMenu_Restart");
		if (gameObject)
		{
			PauseMenu.restartButton = gameObject.guiTexture;
		}
		gameObject = GameObject.Find("GUI_PauseMenu_textFiled");
		if (gameObject)
		{
			PauseMenu.GUI_PauseMenu_textFiled = gameObject.guiTexture;
		}
		gameObject = GameObject.Find("GUI_PauseMenu_textPause");
		if (gameObject)
		{
			PauseMenu.GUI_PauseMenu_textPause = gameObject.guiTexture;
		}
	}

	public virtual void Update()
	{
		if (!PauseMenu.isGamePaused)
		{
			return;
		}
		// Only touches are read here, not the mouse. The click sound plays for any ended touch,
		// whether it hits a button or not.
		int touchCount = Input.touchCount;
		if (touchCount == 1)
		{
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Ended)
			{
				AudioClip clip = (AudioClip)Resources.Load("Audio/GameField/click");
				AudioSource.PlayClipAtPoint(clip, this.transform.position);
				if (PauseMenu.mainMenuButton.HitTest(touch.position))
				{
					StartCoroutine(this.mainMenuAction());
				}
				else if (Settings.bulletCount == 0 && Settings.fireBulletCount == 0 && Settings.tripleBulletCount == 0)
				{
					if (PauseMenu.restartButton.HitTest(touch.position))
					{
						PauseMenu.hidPauseMenu();
						StartCoroutine(Settings.processRestartLevel());
					}
				}
				else if (PauseMenu.continueButton.HitTest(touch.position))
				{
					this.continueAction();
				}
			}
		}
	}

	public virtual void continueAction()
	{
		PauseMenu.hidPauseMenu();
	}

	public virtual IEnumerator mainMenuAction()
	{
		PauseMenu.hidPauseMenu();
		// hidPauseMenu must run first because it restores timeScale. WaitForSeconds counts scaled
		// time, so at scale zero this wait would not end.
		yield return new WaitForSeconds(0.3f);
		Settings.celanUpStaticObjects();
		Instantiate(this.loadingGUI, new Vector3(0.5f, 0.5f, 0), Quaternion.identity);
		Application.LoadLevel("mainMenu");
	}

	public static void showPauseMenu()
	{
		// Ads show only for players who have neither bought the unlock nor run a paid build.
		if (PlayerPrefs.GetInt(ExternalFunctions.getFullName("unlockGame").ToLower()) != 1 && !GlobalSettingObject.GetGlobalSettingObject().isPaid)
		{
			ExternalFunctions.ShowAds(2);
		}
		PauseMenu.isGamePaused = true;
		GameObject pauseMenu = GameObject.Find("GUI_PauseMenu");
		pauseMenu.guiTexture.enabled = true;
		print(PauseMenu.GUI_PauseMenu_textPause);
		if (Settings.bulletCount == 0 && Settings.fireBulletCount == 0 && Settings.tripleBulletCount == 0)
		{
			PauseMenu.restartButton.guiTexture.enabled = true;
			PauseMenu.GUI_PauseMenu_textFiled.guiTexture.enabled = true;
		}
		else
		{
			PauseMenu.GUI_PauseMenu_textPause.guiTexture.enabled = true;
			PauseMenu.continueButton.guiTexture.enabled = true;
		}
		PauseMenu.mainMenuButton.guiTexture.enabled = true;
		// Calls must alternate with hidPauseMenu, because a second show in a row would save the
		// zero set just below.
		PauseMenu.savedTimeScale = Time.timeScale;
		Time.timeScale = 0;
		AudioListener.pause = true;
		print("menu");
	}

	public static void hidPauseMenu()
	{
		ExternalFunctions.HideAds();
		PauseMenu.isGamePaused = false;
		GameObject pauseMenu = GameObject.Find("GUI_PauseMenu");
		pauseMenu.guiTexture.enabled = false;
		PauseMenu.continueButton.guiTexture.enabled = false;
		PauseMenu.mainMenuButton.guiTexture.enabled = false;
		PauseMenu.restartButton.guiTexture.enabled = false;
		PauseMenu.GUI_PauseMenu_textFiled.guiTexture.enabled = false;
		PauseMenu.GUI_PauseMenu_textPause.guiTexture.enabled = false;
		// Restores the scale that showPauseMenu saved.
		Time.timeScale = PauseMenu.savedTimeScale;
		AudioListener.pause = false;
		// Cleared after use, so a hide with no show before it sets timeScale to zero.
		PauseMenu.savedTimeScale = 0;
	}

	public virtual void Main()
	{
	}
}
