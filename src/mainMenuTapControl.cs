/*
 * Handles taps on the main menu. One ended touch or mouse release is raycast, and the hit object's
 * tag or name picks the action. Start locks input and, after 0.3 s, shows the loading overlay and
 * loads levelSelect additively. The other buttons open external store or social pages.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
public class mainMenuTapControl : MonoBehaviour
{
	public object async;

	public GUITexture loadingGUI;

	private bool isLockControls;

	public mainMenuTapControl()
	{
	}

	public virtual void Update()
	{
		if (this.isLockControls)
		{
			return;
		}
		bool isTouchEnded = false;
		int touchCount = Input.touchCount;
		Vector3 touchPosition = Vector3.zero;
		// This is the same input rule as the level select: a mouse release counts as one touch and
		// takes precedence over a real touch.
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
			if (isTouchEnded)
			{
				Ray ray = Camera.main.ScreenPointToRay(touchPosition);
				Debug.DrawRay(ray.origin, ray.direction * 10, Color.green);
				RaycastHit raycastHit;
				if (Physics.Raycast(ray, out raycastHit))
				{
					// Any hit resets the input axes and plays the click, even when the object
					// matches none of the checks below.
					Input.ResetInputAxes();
					AudioClip clip = (AudioClip)Resources.Load("Audio/GameField/click");
					AudioSource.PlayClipAtPoint(clip, this.transform.position);
					if (raycastHit.collider.gameObject.tag == "mainMenu_Start")
					{
						StartCoroutine(this.startNewGame());
						// Locking right after the coroutine starts keeps taps during the wait from
						// starting a second load.
						this.isLockControls = true;
					}
					if (raycastHit.collider.gameObject.name == "icon fly advanture")
					{
						Application.OpenURL("http://store.example/app/other-game-one?id=APP_ID_1");
					}
					if (raycastHit.collider.gameObject.name == "icon fly survival")
					{
						Application.OpenURL("http://store.example/app/other-game-two?id=APP_ID_2");
					}
					if (raycastHit.collider.gameObject.name == "icon attention")
					{
						Application.OpenURL("http://store.example/app/other-game-three?id=APP_ID_3");
					}
					if (raycastHit.collider.gameObject.tag == "button_tweeter")
					{
						Application.OpenURL("http://social.example/game-account");
					}
					if (raycastHit.collider.gameObject.tag == "button_facebook")
					{
						Application.OpenURL("http://social.example/pages/game-page");
					}
					if (raycastHit.collider.gameObject.tag == "button_postFeedback")
					{
						// Which feedback page opens depends on whether this is the paid build.
						if (!GlobalSettingObject.GetGlobalSettingObject().isPaid)
						{
							Application.OpenURL("http://store.example/reviews?id=APP_ID_FREE");
						}
						else
						{
							Application.OpenURL("http://store.example/reviews?id=APP_ID_PAID");
						}
					}
				}
			}
		}
	}

	public virtual IEnumerator startNewGame()
	{
		yield return new WaitForSeconds(0.3f);
		Instantiate(this.loadingGUI, new Vector3(0.5f, 0.5f, 0), Quaternion.identity);
		// The additive load keeps the menu's objects alive; the level select's Awake then destroys
		// the menu root and the loading overlay.
		Application.LoadLevelAdditive("levelSelect");
	}

	public virtual void Main()
	{
	}
}
