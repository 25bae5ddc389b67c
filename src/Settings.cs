/*
 * Return toggles full screen, and space cycles the quality level.
 */
using System;
using UnityEngine;

[Serializable]
public class Settings : MonoBehaviour
{
	public int q;

	public Settings()
	{
		this.q = 1;
	}

	public void Update()
	{
		if (Input.GetKeyDown("return"))
		{
			Screen.fullScreen = !Screen.fullScreen;
		}
		if (Input.GetKeyDown("space"))
		{
			// q steps from 1 (Good) to 2 (Fantastic), then wraps past 2 to 0 (Fastest); from the
			// initial 1, the first press selects Fantastic.
			this.q++;
			if (this.q > 2)
			{
				this.q = 0;
				QualitySettings.currentLevel = QualityLevel.Fastest;
			}
			else if (this.q == 2)
			{
				QualitySettings.currentLevel = QualityLevel.Fantastic;
			}
			else if (this.q == 1)
			{
				QualitySettings.currentLevel = QualityLevel.Good;
			}
		}
	}

	public void Main()
	{
	}
}
