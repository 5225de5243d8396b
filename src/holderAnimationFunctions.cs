/*
 * stopAnimation sets the slide clip's speed to zero, which holds the page slide at its current
 * time.
 */
using System;
using UnityEngine;
[Serializable]
public class holderAnimationFunctions : MonoBehaviour
{
	public virtual void stopAnimation()
	{
		this.animation["levelSelect_Slide"].speed = 0;
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
