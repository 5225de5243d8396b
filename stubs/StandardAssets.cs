// Stand-in for Unity's Standard Assets scripts Perlin and SmoothRandom, which the Unity project
// imports and src/ does not hold: smooth gradient noise and a smooth random offset.
using System;
using UnityEngine;

/// <summary>One-dimensional gradient noise: a gradient at each whole number, eased between them.</summary>
public class Perlin
{
	readonly float[] gradients = new float[256];

	public Perlin()
	{
		System.Random random = new System.Random(256);
		for (int i = 0; i < gradients.Length; i++) gradients[i] = (float)random.NextDouble() * 2 - 1;
	}

	/// <summary>Smooth in x, within -1..1.</summary>
	public float Noise(float x)
	{
		int cell = (int)Math.Floor(x);
		float f = x - cell;
		float left = gradients[cell & 255] * f, right = gradients[(cell + 1) & 255] * (f - 1);
		float ease = f * f * f * (f * (f * 6 - 15) + 10);
		return Math.Max(-1, Math.Min(1, 2 * (left + (right - left) * ease)));
	}
}

public static class SmoothRandom
{
	static readonly Perlin noise = new Perlin();

	/// <summary>An offset in -1..1 per axis that moves smoothly with Time.time times speed.</summary>
	public static Vector3 GetVector3(float speed)
	{
		float t = Time.time * speed;
		return new Vector3(noise.Noise(t), noise.Noise(t + 85.3f), noise.Noise(t + 171.7f));
	}
}
