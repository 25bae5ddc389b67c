/*
 * Checks the PathFollow rules that the camera's travel rests on, in the example's ring scene:
 * flipping direction, starting backward, wrapping at the seam and stopping at a non-looping end.
 * Each test builds the scene through OnTheCurve, loads it, presses keys and steps time with
 * SceneTests.Run, watching position, count and t frame by frame.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The rules of PathFollow that the camera's travel rests on.</summary>
public class PathRuleTests
{
	/// <summary>Builds the scene with the camera's offsets and sway off, so that it sits on the track's own curve.</summary>
	private static Scene OnTheCurve(int startpoint)
	{
		Scene scene = Scene.Build();
		PathFollow follow = scene.follow;
		follow.startpoint = startpoint;
		// With both offsets at zero the camera sits on the curve itself, so step sizes and
		// OffTheTrack measure PathFollow's own path.
		follow.cam_offset_back = 0f;
		follow.cam_offset_up = 0f;
		follow.cam_oscil_jitter_divisor = 1e9f;
		follow.cam_translate_jitter_divisor = 1e9f;
		return scene;
	}

	[Fact]
	public void ADirectionFlipKeepsTheCameraInPlace()
	{
		PathFollow follow = OnTheCurve(10).follow;
		Engine.Load();
		// Engine.Frame clears the keys, so a press lasts one frame; 2 s is 100 frames of forward
		// travel before the flip.
		Input.Press("up");
		SceneTests.Run(2f);
		Vector3 last = follow.transform.position;
		float largestStep = 0f;
		Input.Press("down");
		SceneTests.Run(4f, () =>
		{
			largestStep = MathF.Max(largestStep, SceneTests.Distance(last, follow.transform.position));
			last = follow.transform.position;
		});
		Assert.Equal(Direction.Backward, follow.direction);
		// Each frame's step must stay under 0.15 units, so the flip makes no jump, yet exceed
		// 0.001, so the camera still moves.
		Assert.InRange(largestStep, 0.001f, 0.15f);
	}

	[Fact]
	public void StartingBackwardKeepsTheCameraOnTheTrackAndDownWalksItBack()
	{
		PathFollow follow = OnTheCurve(10).follow;
		follow.direction = Direction.Backward;
		Engine.Load();
		// This frame runs Start and a first Update with no key waiting, so the down press reaches
		// an already started run.
		Engine.Frame();
		Input.Press("down");
		float farthest = 0f;
		SceneTests.Run(4f, () =>
		{
			farthest = MathF.Max(farthest, SceneTests.OffTheTrack(follow.transform.position));
		});
		Assert.InRange(farthest, 0f, 0.1f);
		Assert.InRange(follow.count, 4, 8);
	}

	[Fact]
	public void AForwardPassWrapsAtTheSeamAndLandsTheSoundsAtPlaceZero()
	{
		Scene scene = OnTheCurve(36);
		PathFollow follow = scene.follow;
		Sound bell = scene.sounds[4];
		Engine.Load();
		Assert.Equal(follow.count, follow.soundCount);
		Assert.Equal(cType.OneShot, bell.method);
		Assert.Equal(0f, bell.snd_loc);
		Input.Press("up");
		Engine.Frame();
		Vector3 last = follow.transform.position;
		float largestStep = 0f;
		int lastCount = follow.count;
		bool wrapped = false, rang = false;
		SceneTests.Run(4f, () =>
		{
			largestStep = MathF.Max(largestStep, SceneTests.Distance(last, follow.transform.position));
			last = follow.transform.position;
			// Starting at point 36 of 40, four seconds forward must cross from point 39 to point
			// 0.
			wrapped |= lastCount == Scene.TrackPoints - 1 && follow.count == 0;
			lastCount = follow.count;
			rang |= bell.dsp.isPlaying;
			Assert.InRange(follow.soundCount, 0, Scene.TrackPoints - 1);
		});
		Assert.True(wrapped);
		Assert.True(rang);
		Assert.InRange(largestStep, 0.001f, 0.15f);
	}

	[Fact]
	public void ANonLoopingRunStopsAtItsEndPoint()
	{
		PathFollow follow = OnTheCurve(30).follow;
		follow.loop = false;
		Engine.Load();
		Input.Press("up");
		SceneTests.Run(10f);
		float t = follow.t;
		Vector3 stoppedAt = follow.transform.position;
		SceneTests.Run(1f);
		// With 40 points the stop is counted from the end, so count must be 40 minus endpoint.
		Assert.Equal(Scene.TrackPoints - follow.endpoint, follow.count);
		Assert.Equal(t, follow.t);
		Assert.Equal(stoppedAt, follow.transform.position);
	}
}
