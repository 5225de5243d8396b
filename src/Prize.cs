/*
 * Handles a pickup. performParize plays a sound and shrinks the collider so the prize can't be hit
 * again. A coroutine then starts the fireworks, hides the visuals, schedules removal and applies
 * the effect chosen by prizeType. Update acts on the two stored times, where -1 means nothing is
 * pending.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
public class Prize : MonoBehaviour
{
	private GameObject explosionParticle;

	private float removeDelayTime;

	private float stopParticleDelayTime;

	private AudioClip enemyDance;

	public PRIZE_TYPE prizeType;

	public Prize()
	{
		this.removeDelayTime = -1;
		this.stopParticleDelayTime = -1;
		this.prizeType = PRIZE_TYPE.PT_NONE;
	}

	public virtual void Awake()
	{
		this.enemyDance = (AudioClip)Resources.Load("Audio/Enemy/enemyDance");
		Transform fireworks = this.transform.Find("Fireworks");
		if (fireworks)
		{
			this.explosionParticle = fireworks.gameObject;
		}
	}

	public virtual void Update()
	{
		// removeDelayTime holds an absolute Time.time value; the object is destroyed on the first
		// frame after that time passes.
		if (this.removeDelayTime != -1 && this.removeDelayTime < Time.time)
		{
			this.removeDelayTime = -1;
			this.destroyBlock();
		}
		if (this.stopParticleDelayTime != -1 && this.stopParticleDelayTime < Time.time && this.explosionParticle)
		{
			this.stopParticleDelayTime = -1;
			ParticleEmitter particleEmitter = (ParticleEmitter)this.explosionParticle.GetComponent(typeof(ParticleEmitter));
			particleEmitter.emit = false;
		}
	}

	public virtual void destroyBlock()
	{
		Destroy(this.gameObject);
	}

	public virtual void performParize()
	{
		AudioClip clip = (AudioClip)Resources.Load("Audio/prizePickUp");
		AudioSource.PlayClipAtPoint(clip, this.transform.position);
		BoxCollider boxCollider = (BoxCollider)this.gameObject.GetComponent(typeof(BoxCollider));
		boxCollider.size = new Vector3(0, 0, 0);
		StartCoroutine(this.performParize_Coroutine());
	}

	public virtual IEnumerator performParize_Coroutine()
	{
		yield return new WaitForSeconds(0.1f);
		this.stopParticleDelayTime = 0.1f;
		if (this.explosionParticle)
		{
			ParticleEmitter particleEmitter = (ParticleEmitter)this.explosionParticle.GetComponent(typeof(ParticleEmitter));
			particleEmitter.emit = true;
			Transform prize = this.transform.Find("prize");
			prize.gameObject.renderer.enabled = false;
			Transform prizeStars = this.transform.Find("prizeStars");
			prizeStars.gameObject.renderer.enabled = false;
			// Removal is scheduled only when a Fireworks child exists. Without one, the object
			// stays in the scene with its collider shrunk.
			this.removeDelayTime = Time.time + 2;
		}
		// Every music prize adds to prizesCount, but only one picked up while music is off starts
		// the camera fade and the enemies' dance.
		if (this.prizeType == PRIZE_TYPE.PT_MUSIC)
		{
			Settings.prizesCount++;
			if (!Settings.isMusicPlay)
			{
				Settings.isMusicPlay = true;
				GameObject mainCamera = GameObject.Find("Main Camera");
				MainCameraController mainCameraController = (MainCameraController)mainCamera.GetComponent(typeof(MainCameraController));
				mainCameraController.isNeedMusicFade = true;
				AudioSource.PlayClipAtPoint(this.enemyDance, this.transform.position);
				foreach (Enemy enemy in Enemy.enemyArr)
				{
					enemy.danceAnim();
				}
			}
		}
		if (this.prizeType == PRIZE_TYPE.PT_FIREBALL)
		{
			Settings.fireBulletCount++;
			Bullet.updateBulletCountGUI();
		}
		if (this.prizeType == PRIZE_TYPE.PT_ADDBALLS)
		{
			// Fireball and triple prizes add one ball of their kind, while this one adds five
			// regular balls; each then refreshes the count display.
			Settings.bulletCount += 5;
			Bullet.updateBulletCountGUI();
		}
		if (this.prizeType == PRIZE_TYPE.PT_3BALL)
		{
			Settings.tripleBulletCount++;
			Bullet.updateBulletCountGUI();
		}
	}

	public virtual void Main()
	{
	}
}
