/*
 * Runs at launch. It sets up config and menu music, counts launches in PlayerPrefs, where a
 * missing key reads 0 so the first launch stores 1, and loads mainMenu additively on top.
 */
using System;
using UnityEngine;
[Serializable]
public class SplashSreenTapControl : MonoBehaviour
{
	public GUITexture loadingGUI;

	public SplashSreenTapControl()
	{
	}

	public virtual void Awake()
	{
		ExternalFunctions.InitConfig();
		Settings.playMenuBGMusic();
		int appLoadCount = PlayerPrefs.GetInt("appLoadCount");
		PlayerPrefs.SetInt("appLoadCount", appLoadCount + 1);
		print("appLoadCount: " + appLoadCount);
		Application.LoadLevelAdditive("mainMenu");
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
