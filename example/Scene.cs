using System;
using UnityEngine;

/// <summary>
/// The scene that the scripts were loaded from in Unity, built in code from src/'s classes. Values are
/// the classes' own but where a short run needs others to be seen.
/// </summary>
public class Scene
{
	public const int TrackPoints = 40;

	public const float TrackRadius = 10f;

	public PathFollow follow;

	public Renderer overlay;

	public CameraFade cameraFade;

	public GUIText title;

	public Sound[] sounds;

	public Rotate spinner;

	public static Scene Build()
	{
		Engine.NewScene();
		Scene scene = new Scene();
		GameObject track = new GameObject("Track");
		track.AddComponent<MeshFilter>().sharedMesh = Ring(TrackPoints, TrackRadius);
		scene.follow = new GameObject("TrackCam").AddComponent<PathFollow>();
		scene.follow.path = track;
		scene.follow.spotLight = new GameObject("SpotLight");
		scene.follow.loop = true;
		GameObject overlay = new GameObject("Overlay");
		scene.overlay = overlay.AddComponent<Renderer>();
		scene.overlay.material.color = new Color(0f, 0f, 0f, 1f);
		scene.cameraFade = overlay.AddComponent<CameraFade>();
		scene.cameraFade.rate = 0.01f;
		SoundFade soundFade = overlay.AddComponent<SoundFade>();
		soundFade.stillness_delay = 5f;
		soundFade.stillness_fadeout = 5f;
		GameObject title = new GameObject("Title");
		scene.title = title.AddComponent<GUIText>();
		scene.title.material.color = new Color(1f, 1f, 1f, 0f);
		title.AddComponent<TextFade>();
		scene.sounds = new Sound[]
		{
			AddSound("Hum", cType.S_Curve, 5f),
			AddSound("Choir", cType.S_Curve_Probability, 12f),
			AddSound("Wind", cType.Exponential, 20f),
			AddSound("Drone", cType.Linear, 28f),
			AddSound("Bell", cType.OneShot, 0f),
			AddSound("Chime", cType.OneShot_Probability, 35f)
		};
		new GameObject("Settings").AddComponent<Settings>();
		scene.spinner = new GameObject("Spinner").AddComponent<Rotate>();
		new GameObject("Protection").AddComponent<CopyProtection>();
		return scene;
	}

	private static Sound AddSound(string name, cType method, float location)
	{
		GameObject gameObject = new GameObject(name);
		AudioSource source = gameObject.AddComponent<AudioSource>();
		source.loop = true;
		source.clip = new AudioClip { length = 1.5f };
		Sound sound = gameObject.AddComponent<Sound>();
		sound.method = method;
		sound.snd_loc = location;
		sound.snd_radius = 6f;
		sound.transition_time = 2f;
		return sound;
	}

	/// <summary>
	/// Placeholder art for the missing track model: a flat ring of vertex pairs, inner and outer edge,
	/// with upward normals.
	/// </summary>
	private static Mesh Ring(int points, float radius)
	{
		Mesh mesh = new Mesh { vertices = new Vector3[points * 2], normals = new Vector3[points * 2] };
		for (int i = 0; i < points * 2; i++)
		{
			float angle = i / 2 * 2f * MathF.PI / points;
			float edge = radius + (i % 2 == 0 ? -0.5f : 0.5f);
			mesh.vertices[i] = new Vector3(edge * MathF.Cos(angle), 0f, edge * MathF.Sin(angle));
			mesh.normals[i] = Vector3.up;
		}
		return mesh;
	}
}
