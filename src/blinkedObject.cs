/*
 * Makes a GUIText pulse by easing its material alpha toward a target of 0 or 1 and flipping the
 * target near each end.
 */
using System;
using UnityEngine;
[Serializable]
public class blinkedObject : MonoBehaviour
{
	public float fadeDuration;

	private float timeLeft;

	private bool isFade;

	private int alphaValue;

	private float alphaChangeVelocity;

	public blinkedObject()
	{
		this.fadeDuration = 0.5f;
		this.timeLeft = 0.5f;
		this.isFade = true;
		this.alphaValue = 1;
	}

	public virtual void Awake()
	{
		this.timeLeft = this.fadeDuration;
	}

	public virtual void Update()
	{
		float alpha = Mathf.SmoothDamp(this.guiText.material.color.a, this.alphaValue, ref this.alphaChangeVelocity, 0.1f);
		Color color = this.guiText.material.color;
		color.a = alpha;
		this.guiText.material.color = color;
		// The 0.1 and 0.9 thresholds flip the target before SmoothDamp, with its 0.1 s smoothing
		// time, has to reach the exact end value.
		if (this.guiText.material.color.a <= 0.1f)
		{
			this.alphaValue = 1;
		}
		if (this.guiText.material.color.a >= 0.9f)
		{
			this.alphaValue = 0;
		}
	}

	public virtual void Main()
	{
	}
}
