// The start: does the engine's part. Builds the scene, hands the engine the key events read from
// standard input ("FRAME KEY down|up", one a line) and runs the frames given as the argument,
// printing the scene once a second of scene time.
using System;
using System.Linq;
using UnityEngine;

int frames = args.Length > 0 ? int.Parse(args[0]) : 3000;
string[][] events = Console.IsInputRedirected
	? Console.In.ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(line => line.Split(' ', StringSplitOptions.RemoveEmptyEntries)).ToArray()
	: new string[0][];
int framesPerSecond = (int)MathF.Round(1f / Time.deltaTime);
Scene scene = Scene.Build();
Engine.Load();
for (int frame = 1; frame <= frames; frame++)
{
	foreach (string[] key in events.Where(e => int.Parse(e[0]) == frame))
	{
		if (key[2] == "down")
		{
			Input.Press(key[1]);
		}
		else
		{
			Input.Release(key[1]);
		}
	}
	Engine.Frame();
	if (frame % framesPerSecond == 0)
	{
		PathFollow follow = scene.follow;
		Vector3 camera = follow.transform.position;
		string sounds = string.Join(" ", scene.sounds.Select(s => $"{s.gameObject.name}={s.dsp.volume:0.00}{(s.dsp.isPlaying ? "" : "(stopped)")}"));
		Console.WriteLine($"{frame / framesPerSecond,3}s count={follow.count} t={follow.t:0.00} speed={follow.moveSpeed:0.00} camera=({camera.x:0.0},{camera.y:0.0},{camera.z:0.0}) master={AudioListener.volume:0.00} overlay={scene.overlay.material.color.a:0.00} title={scene.title.material.color.a:0.00} {sounds} quality={QualitySettings.currentLevel} fullScreen={Screen.fullScreen}");
	}
}
