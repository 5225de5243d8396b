// Stand-in for the SpriteManager 2 sprite classes (SuperSprite, SuperSpriteAnim,
// SuperSpriteAnimElement, PackedSprite, UVAnimation), a plug-in the Unity project imports. Frames
// advance in Update at a frame rate; an animation loops or ends, and a SuperSprite whose
// non-looping animation ends plays animations[defaultAnim] again. Nothing is drawn.
using System;
using UnityEngine;

public class UVAnimation
{
	public string name;
	public int frameCount;
	public bool loop;
	public float framerate = 15;

	public UVAnimation(string name, int frameCount, bool loop)
	{
		this.name = name;
		this.frameCount = frameCount;
		this.loop = loop;
	}

	public int GetFrameCount() { return frameCount; }

	public override string ToString() { return name; }
}

public class PackedSprite : MonoBehaviour
{
	public UVAnimation[] animations = new UVAnimation[0];

	UVAnimation current;
	float frameTime;
	bool paused;

	public int curFrame { get; private set; }

	/// <summary>A non-looping animation that has shown its last frame.</summary>
	public bool ended { get; private set; }

	public void PlayAnim(int index) { PlayAnim(index, 0); }

	public void PlayAnim(int index, int frame) { PlayAnim(animations[index], frame); }

	internal void PlayAnim(UVAnimation anim, int frame)
	{
		current = anim;
		curFrame = frame;
		frameTime = 0;
		paused = false;
		ended = false;
	}

	public void PauseAnim() { paused = true; }

	public void SetCurFrame(int index) { curFrame = index; }

	public UVAnimation GetCurAnim() { return current; }

	public UVAnimation GetAnim(string name) { return Array.Find(animations, a => a.name == name); }

	public void Update()
	{
		if (current == null || paused || ended) return;
		for (frameTime += Time.deltaTime; frameTime >= 1 / current.framerate && !ended; frameTime -= 1 / current.framerate)
		{
			if (curFrame + 1 < current.frameCount) curFrame++;
			else if (current.loop) curFrame = 0;
			else ended = true;
		}
	}
}

public class SuperSpriteAnimElement
{
	public PackedSprite sprite;
	public UVAnimation anim;
	public string animName;
}

/// <summary>Plays its elements one after the other.</summary>
public class SuperSpriteAnim
{
	public string name;
	public SuperSpriteAnimElement[] spriteAnims;
}

public class SuperSprite : MonoBehaviour
{
	public SuperSpriteAnim[] animations = new SuperSpriteAnim[0];
	public int defaultAnim;

	SuperSpriteAnim current;
	int element;

	public void Start()
	{
		if (current == null) PlayAnim(animations[defaultAnim], 0);
	}

	public SuperSpriteAnim GetAnim(string name) { return Array.Find(animations, a => a.name == name); }

	public SuperSpriteAnim GetCurAnim() { return current; }

	/// <summary>Plays the animation unless it is playing already.</summary>
	public void DoAnim(string name)
	{
		SuperSpriteAnim anim = GetAnim(name);
		if (anim != current) PlayAnim(anim, 0);
	}

	public void PlayAnim(string name) { PlayAnim(GetAnim(name), 0); }

	public void PlayAnim(int index, int frame) { PlayAnim(animations[index], frame); }

	void PlayAnim(SuperSpriteAnim anim, int frame)
	{
		current = anim;
		element = 0;
		anim.spriteAnims[0].sprite.PlayAnim(anim.spriteAnims[0].anim, frame);
	}

	public void PauseAnim()
	{
		if (current != null) current.spriteAnims[element].sprite.PauseAnim();
	}

	public void Update()
	{
		if (current == null || !current.spriteAnims[element].sprite.ended) return;
		if (++element < current.spriteAnims.Length) current.spriteAnims[element].sprite.PlayAnim(current.spriteAnims[element].anim, 0);
		else PlayAnim(animations[defaultAnim], 0);
	}
}
