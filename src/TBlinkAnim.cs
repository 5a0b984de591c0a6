/*
 * Holds a color and a blink period; the timer starts at the full period and half_base at half of
 * it, so a time of 1.0 gives 0.5.
 */
using UnityEngine;

[System.Serializable]
public class TBlinkAnim {
	public TBlinkAnim(Color color, float time)
	{
		this.color = color;
		half_base = time / 2;
		@base = time;
		timer = time;
	}
	public Color color;
	public float @base;
	public float timer;
	public float half_base;
}
