using System;
using Boo.Lang.Runtime;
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
		// Counts app launches in PlayerPrefs; a missing key reads as 0.
		int @int = PlayerPrefs.GetInt("appLoadCount");
		PlayerPrefs.SetInt("appLoadCount", @int + 1);
		print(RuntimeServices.op_Addition("appLoadCount: ", @int));
		// The main menu is added on top of the splash scene, which keeps running underneath it.
		Application.LoadLevelAdditive("mainMenu");
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
