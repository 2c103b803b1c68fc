/*
 * Wraps UnityEngine.Random behind a lazily created singleton. Building any Rand reseeds Unity's
 * global generator, so every other user of it is affected.
 */
using System;
using UnityEngine;

public class Rand{
	private static Rand _instance;

	public Rand (int seed) {
		UnityEngine.Random.InitState (seed);
	}

	public static Rand GetInstance() {
		if (_instance == null) {
			_instance = new Rand(System.DateTime.Now.Millisecond);
		}
		return _instance;
	}

	public float GetFloat(float min, float max) {
		// Maps value, which runs from 0 to 1 inclusive, onto min..max.
		return getFloat() * (max - min) + min;
	}

	public float getFloat() {
		return UnityEngine.Random.value;
	}

	public bool getBool() {
		if(getFloat() > 0.5) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// The integer Range excludes max, so getInt(0, n) returns 0..n-1.
	/// </summary>
	public int getInt(int min, int max) {
		return UnityEngine.Random.Range(min, max);
	}

	public float getFloat(float min, float max) {
		return UnityEngine.Random.Range(min, max);
	}
}
