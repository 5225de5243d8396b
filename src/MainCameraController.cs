/*
 * Fades the camera's audio out over two seconds, keeps it silent for sixteen, then fades it back
 * to its starting volume. It runs once per request set through isNeedMusicFade, which Prize sets.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
public class MainCameraController : MonoBehaviour
{
	public bool isNeedMusicFade;

	public MainCameraController()
	{
	}

	public virtual void Update()
	{
		if (this.isNeedMusicFade)
		{
			StartCoroutine(this.controlMainMusic());
			this.isNeedMusicFade = false;
		}
	}

	public virtual IEnumerator controlMainMusic()
	{
		int fadeDuration = 2;
		float startTime = Time.time;
		float startVolume = this.audio.volume;
		while (this.audio.volume > 0)
		{
			// The volume falls linearly with elapsed time; from a start of 0.8, one second in
			// gives 0.8 - 0.5 * 0.8 = 0.4.
			float fadedVolume = (Time.time - startTime) / fadeDuration * startVolume;
			this.audio.volume = startVolume - fadedVolume;
			yield return null;
		}
		yield return new WaitForSeconds(16);
		startTime = Time.time;
		while (this.audio.volume < startVolume)
		{
			float restoredVolume = (Time.time - startTime) / fadeDuration * startVolume;
			print(restoredVolume);
			this.audio.volume = restoredVolume;
			yield return null;
		}
	}

	public virtual void Main()
	{
	}
}
