/*
 * Turns its object about its local x axis at rate degrees per second.
 */
using System;
using UnityEngine;

[Serializable]
public class Rotate : MonoBehaviour
{
	public float rate;

	public Rotate()
	{
		this.rate = 0.1f;
	}

	public void Update()
	{
		base.transform.Rotate(Vector3.right * Time.deltaTime * this.rate);
	}

	public void Main()
	{
	}
}
