using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the engine over with the example's scenes, empty PlayerPrefs and the
/// game's statics as a fresh start leaves them, then plays through touches and frames.</summary>
public abstract class GameTest
{
	protected readonly List<string> log = new List<string>();

	protected GameTest()
	{
		Host.Reset();
		Host.SetScreen(480, 320, 163);
		Host.log = log.Add;
		PlayerPrefs.DeleteAll();
		NativePlugins.calls.Clear();
		Settings.celanUpStaticObjects();
		Settings.levelsPass = 1;
		Settings.curLevel = 1;
		Settings.totalScore = 0;
		Settings.prizesCount = 0;
		Settings.isMusicPlay = false;
		Settings.expressVersionLevelCount = 100;
		PauseMenu.isGamePaused = false;
		Scenes.Register();
	}

	protected static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Frames(1);
	}

	/// <summary>Loads Level<paramref name="level"/> as the level select does, and runs its Start.</summary>
	protected static void StartLevel(int level = 1)
	{
		Settings.curLevel = level;
		Load("Level" + level);
		Frames(1);
	}

	protected static void Frames(int count, params Touch[] touches)
	{
		for (int i = 0; i < count; i++)
		{
			Host.SetTouches(touches);
			Host.Step(1 / 30f);
		}
	}

	protected static void Wait(float seconds, params Touch[] held) { Frames((int)Math.Round(seconds * 30), held); }

	protected static Touch Finger(float x, float y, TouchPhase phase, int id = 0, float dx = 0)
	{
		return new Touch { fingerId = id, position = new Vector2(x, y), phase = phase, deltaPosition = new Vector2(dx, 0) };
	}

	/// <summary>A finger touches and stays still for the given time.</summary>
	protected static void Hold(float x, float y, float seconds)
	{
		Frames(1, Finger(x, y, TouchPhase.Began));
		Wait(seconds, Finger(x, y, TouchPhase.Stationary));
	}

	protected static void Tap(float x, float y)
	{
		Frames(1, Finger(x, y, TouchPhase.Began));
		Frames(1, Finger(x, y, TouchPhase.Ended));
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	protected static T Get<T>(string name) where T : Component { return (T)Find(name).GetComponent(typeof(T)); }

	protected static string Text(string name) { return Find(name).guiText.text; }

	protected static int Count(string name) { return Host.SceneObjects().Count(g => g.name == name); }

	// The level's HUD, by the example's layout.
	protected const float FireX = 435, FireBallX = 355, TripleX = 275, ButtonY = 45;

	/// <summary>A tap on the fire button, and a frame of flight.</summary>
	protected static void Fire()
	{
		Tap(FireX, ButtonY);
		Frames(1);
	}

	/// <summary>The newest ball meets the object, as the physics engine would report it.</summary>
	protected static void Hit(string name)
	{
		Host.Collide(Bullet.lastBulletObject, Find(name));
		Frames(1);
	}

	protected static void KillEnemies()
	{
		foreach (string enemy in new[] { "Enemy1", "Enemy2" })
		{
			Fire();
			Hit(enemy);
		}
	}

	/// <summary>Plays the level to its end: both enemies hit, then the seven seconds of dance before
	/// the next scene loads.</summary>
	protected static void CompleteLevel(int level)
	{
		StartLevel(level);
		KillEnemies();
		Wait(7.1f);
	}

	protected static Vector3 CameraRig { get { return Find("CameraObject").transform.position; } }
}
