/*
 * Fades the object's material to transparent after fade_in_delay seconds and exposes the fade as
 * visibility, which is 1 minus alpha.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraFade : MonoBehaviour
{
	public float rate;

	public float fade_in_delay;

	public float visibility;

	public int state;

	private float timer;

	public CameraFade()
	{
		this.rate = 0.0001f;
		this.fade_in_delay = 3f;
		this.visibility = 0f;
		this.state = 0;
		this.timer = 0f;
	}

	public void FixedUpdate()
	{
		// State 0 waits, state 1 subtracts rate from alpha every fixed step, and state 2 is done;
		// from alpha 1 at the default rate, the fade takes 10000 steps.
		if (this.state < 2)
		{
			this.timer += Time.fixedDeltaTime;
			if (this.timer >= this.fade_in_delay)
			{
				this.state = 1;
			}
			if (this.state == 1 && this.renderer.material.color.a > 0f)
			{
				Color color = this.renderer.material.color;
				color.a = this.renderer.material.color.a - this.rate;
				this.renderer.material.color = color;
			}
			if (this.renderer.material.color.a <= 0f)
			{
				this.state = 2;
			}
		}
		this.visibility = 1f - this.renderer.material.color.a;
	}

	public void Main()
	{
	}
}
