/*
 * statSmoke switches the tarSmoke emitter on; nothing here turns it off.
 */
using System;
using UnityEngine;
[Serializable]
public class StartSmoke : MonoBehaviour
{
	public ParticleEmitter tarSmoke;

	public virtual void statSmoke(float theValue)
	{
		this.tarSmoke.emit = true;
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
