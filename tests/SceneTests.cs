using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's clock, keys and settings are static, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job of the piece, run in the example's scene on the stand-in engine.</summary>
public class SceneTests
{
	/// <summary>
	/// Runs seconds / 0.02 frames, rounded: Run(5f) is 250 frames and Run(0.02f) is one; eachFrame
	/// sees the state after each frame.
	/// </summary>
	internal static void Run(float seconds, Action eachFrame = null)
	{
		for (int frame = 0; frame < MathF.Round(seconds / Time.deltaTime); frame++)
		{
			Engine.Frame();
			eachFrame?.Invoke();
		}
	}

	/// <summary>How far a point lies from the example's ring track, which is level at height 0.</summary>
	internal static float OffTheTrack(Vector3 p) => MathF.Abs(MathF.Sqrt(p.x * p.x + p.z * p.z) - Scene.TrackRadius) + MathF.Abs(p.y);

	internal static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

	/// <summary>
	/// Scene.Build adds one sound of each cType, so First finds exactly that one.
	/// </summary>
	private static Sound Sound(Scene scene, cType method) => scene.sounds.First(s => s.method == method);

	[Fact]
	public void CameraFollowsTheTrackFasterWithUpStopsOnReleaseAndReversesWithDown()
	{
		Scene scene = Scene.Build();
		PathFollow follow = scene.follow;
		follow.startpoint = 2;
		Engine.Load();
		Input.Press("up");
		float farthest = 0f;
		Run(5f, () =>
		{
			farthest = MathF.Max(farthest, OffTheTrack(follow.transform.position));
		});
		Assert.InRange(follow.count, 8, 14);
		Assert.Equal(follow.count, follow.soundCount);
		// With the default offsets the camera rides beside the curve, so it must be more than 0.1
		// off the track but no farther than its back offset plus one.
		Assert.InRange(farthest, 0.1f, follow.cam_offset_back + 1f);
		Input.Release("up");
		Run(6f);
		Assert.Equal(0f, follow.moveSpeed);
		int stopped = follow.count;
		Input.Press("down");
		Run(5f);
		Assert.True(follow.moveSpeed < 0f);
		Assert.Equal(Direction.Backward, follow.direction);
		Assert.InRange(follow.count, stopped - 9, stopped - 4);
	}

	[Fact]
	public void SoundsSwellNearTheirPlaceFadeBeyondTheirRadiusAndOneShotsPlayOnLanding()
	{
		Scene scene = Scene.Build();
		scene.follow.startpoint = 5;
		foreach (Sound sound in scene.sounds)
		{
			// Curve sounds sit at point 5, the start, and one-shots at point 7, two points ahead;
			// probability 0 keeps the chance-based sounds silent.
			sound.snd_loc = sound.method == cType.OneShot || sound.method == cType.OneShot_Probability ? 7f : 5f;
			sound.probability = 0f;
		}
		Sound oneShot = Sound(scene, cType.OneShot), oneShotByChance = Sound(scene, cType.OneShot_Probability);
		cType[] curves = { cType.S_Curve, cType.Exponential, cType.Linear };
		Engine.Load();
		Run(3f);
		foreach (cType method in curves)
		{
			// Three seconds still at the sounds' own place bring each plain curve to full volume.
			Assert.Equal(1f, Sound(scene, method).dsp.volume, 3);
		}
		Assert.Equal(0f, Sound(scene, cType.S_Curve_Probability).dsp.volume);
		bool played = false, playedByChance = false;
		Input.Press("up");
		Run(6f, () =>
		{
			played |= oneShot.dsp.isPlaying;
			playedByChance |= oneShotByChance.dsp.isPlaying;
		});
		Input.Release("up");
		Run(4f);
		Assert.True(played);
		Assert.False(playedByChance);
		Assert.False(oneShot.dsp.isPlaying);
		// A count of 17 or more puts every curve sound at least 12 points from its place, beyond
		// its 6-point radius, so each must be silent.
		Assert.InRange(scene.follow.soundCount, 17, 30);
		foreach (cType method in curves)
		{
			Assert.Equal(0f, Sound(scene, method).dsp.volume);
		}
	}

	[Fact]
	public void CameraFadeClearsTheOverlayAfterItsDelay()
	{
		Scene scene = Scene.Build();
		Engine.Load();
		// The camera moves, so that SoundFade does not dim the picture once the fade is done.
		Input.Press("up");
		// At 2.9 s the overlay is untouched (state 0); by 4 s it is half clear (state 1), and by
		// 5.5 s fully clear, with state 2 and visibility 1.
		Run(2.9f);
		Assert.Equal(1f, scene.overlay.material.color.a);
		Assert.Equal(0, scene.cameraFade.state);
		Run(1.1f);
		Assert.Equal(0.5f, scene.overlay.material.color.a, 2);
		Assert.Equal(1, scene.cameraFade.state);
		Run(1.5f);
		Assert.True(scene.overlay.material.color.a <= 0f);
		Assert.Equal(2, scene.cameraFade.state);
		Assert.Equal(1f, scene.cameraFade.visibility, 3);
	}

	[Fact]
	public void MasterVolumeFollowsTheFadeThenDimsWhenStillAndReturnsWithMotion()
	{
		Scene scene = Scene.Build();
		Engine.Load();
		// Four seconds in, the fade is mid-way and the master volume tracks the picture's
		// visibility.
		Run(4f);
		Assert.Equal(scene.cameraFade.visibility, AudioListener.volume, 3);
		Assert.InRange(AudioListener.volume, 0.3f, 0.7f);
		// Eleven still seconds exceed the 5 s stillness delay plus the 5 s fade-out set in Scene,
		// which leaves volume at 0.1 and overlay alpha at 0.45.
		Run(7f);
		Assert.Equal(0.1f, AudioListener.volume, 2);
		Assert.Equal(0.45f, scene.overlay.material.color.a, 2);
		// Motion brings back full volume and a clear overlay within 4 s.
		Input.Press("up");
		Run(4f);
		Assert.Equal(1f, AudioListener.volume, 3);
		Assert.Equal(0f, scene.overlay.material.color.a, 3);
	}

	[Fact]
	public void TitleFadesInHoldsAndFadesOut()
	{
		Scene scene = Scene.Build();
		Engine.Load();
		// Title alpha is 0 at 0.9 s, 1 by 1.5 s, still 1 at 6 s and 0 by 7 s.
		Run(0.9f);
		Assert.Equal(0f, scene.title.material.color.a);
		Run(0.6f);
		Assert.Equal(1f, scene.title.material.color.a, 3);
		Run(4.5f);
		Assert.Equal(1f, scene.title.material.color.a, 3);
		Run(1f);
		Assert.Equal(0f, scene.title.material.color.a, 3);
	}

	[Fact]
	public void ReturnTogglesFullScreenAndSpaceStepsTheQuality()
	{
		Scene.Build();
		Engine.Load();
		// The starting value is read rather than assumed because a rebuild keeps it.
		bool fullScreen = Screen.fullScreen;
		Input.Press("return");
		Run(0.02f);
		Assert.Equal(!fullScreen, Screen.fullScreen);
		// From Good, each space press steps up one level and wraps from Fantastic to Fastest;
		// three presses end on Good, as the level began.
		foreach (QualityLevel level in new[] { QualityLevel.Fantastic, QualityLevel.Fastest, QualityLevel.Good })
		{
			Input.Press("space");
			Run(0.02f);
			Assert.Equal(level, QualitySettings.currentLevel);
		}
	}

	[Fact]
	public void RotateTurnsAboutTheObjectsXAxisAtItsRate()
	{
		Scene scene = Scene.Build();
		scene.spinner.rate = 90f;
		Engine.Load();
		// At 90 degrees a second, 50 frames make a quarter turn about x, which takes forward from
		// +z to -y and leaves right on +x.
		Run(1f);
		Assert.Equal(0f, Distance(scene.spinner.transform.forward, new Vector3(0f, -1f, 0f)), 3);
		Assert.Equal(0f, Distance(scene.spinner.transform.right, Vector3.right), 3);
	}

	[Fact]
	public void CopyProtectionRedirectsAWebPlayerAtAWrongAddressAndLeavesTheStandalonePlayer()
	{
		// In the web player the first frame prints a redirect through ExternalEval and removes the
		// Protection object; the standalone player prints nothing and keeps it.
		Assert.Contains("ExternalEval: top.location.href=", StartOn(RuntimePlatform.WindowsWebPlayer));
		Assert.Null(GameObject.Find("Protection"));
		Assert.Equal("", StartOn(RuntimePlatform.WindowsPlayer));
		Assert.NotNull(GameObject.Find("Protection"));
	}

	/// <summary>Loads the scene in that player and runs its first frame; returns what it printed.</summary>
	private static string StartOn(RuntimePlatform platform)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			Application.platform = platform;
			// Scene.Build empties the previous scene, so each call starts with a fresh Protection
			// object.
			Scene.Build();
			Engine.Load();
			Run(0.02f);
		}
		finally
		{
			// Restored in finally so that a failing run leaves neither the web platform nor the
			// captured console to later tests.
			Application.platform = RuntimePlatform.WindowsPlayer;
			Console.SetOut(console);
		}
		return output.ToString();
	}
}
