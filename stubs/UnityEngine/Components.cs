// Part of a stand-in for the Unity engine: the built-in components and assets that the game's
// scripts use (camera, renderers, meshes, physics, particles, sound), in their plainest working form.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Color backgroundColor = Color.black;

		/// <summary>The Camera on the active object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
				return g ? g.GetComponent<Camera>() : null;
			}
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// Orthographic, looking down the view's own axes: (0,0) is the bottom left, (1,1) the top right.
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + (position.x - 0.5f) * 2 * orthographicSize * aspect, p.y + (position.y - 0.5f) * 2 * orthographicSize, p.z + position.z);
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Mesh : Object { }

	public class Sprite : Object { }

	public class Renderer : Component
	{
		Material own;
		public Material material { get { return own ?? (own = new Material()); } set { own = value; } }
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer
	{
		public float startWidth;
		public float endWidth;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public class MeshCollider : Component
	{
		public Mesh sharedMesh;
		public bool convex;
	}

	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag;
		Vector3 force;

		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }

		public void AddForce(Vector3 f, ForceMode mode)
		{
			// A mass of 1.
			if (mode == ForceMode.Impulse) velocity = velocity + f;
			else force = force + f;
		}

		internal void Step(float dt)
		{
			velocity = velocity + (force + Physics.gravity) * dt;
			velocity = velocity * (1f / (1f + drag * dt));
			force = Vector3.zero;
			Vector3 p = transform.position + velocity * dt;
			// The ground is the plane y = 0.
			if (p.y < 0) { p.y = 0; if (velocity.y < 0) velocity.y = 0; }
			transform.position = p;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		internal static void Step()
		{
			foreach (GameObject g in Engine.all.ToArray())
				if (g.activeInHierarchy)
					foreach (Component c in g.components) if (c is Rigidbody rb) rb.Step(Time.fixedDeltaTime);
		}
	}

	/// <summary>Plays on waking; alive while a particle it emitted is: each lives `lifetime` seconds.</summary>
	public class ParticleSystem : Component
	{
		public float lifetime = 1f;
		[System.NonSerialized] float aliveUntil;
		[System.NonSerialized] int emitted;

		internal override void OnWake() { aliveUntil = Time.time + lifetime; }

		public void Emit(int count)
		{
			emitted += count;
			aliveUntil = Time.time + lifetime;
		}

		public bool IsAlive() { return Time.time < aliveUntil; }
		public int particleCount { get { return IsAlive() ? emitted : 0; } }
	}

	public class AudioClip : Object
	{
		public delegate void PCMReaderCallback(float[] data);
		public delegate void PCMSetPositionCallback(int position);
		internal int samples;
		internal PCMReaderCallback reader;
		internal PCMSetPositionCallback setPosition;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream, PCMReaderCallback pcmreadercallback, PCMSetPositionCallback pcmsetpositioncallback)
		{
			return new AudioClip { name = name, samples = lengthSamples * channels, reader = stream ? pcmreadercallback : null, setPosition = pcmsetpositioncallback };
		}
	}

	/// <summary>The sound device's stand-in: a source that plays while not muted prints "sound: clip name" at the end of the frame.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float volume = 1f;
		public float pitch = 1f;
		public bool playOnAwake = true;
		[System.NonSerialized] internal bool playing, playedNow;
		[System.NonSerialized] internal readonly List<AudioClip> shots = new List<AudioClip>();

		internal override void OnWake() { if (playOnAwake && clip != null) Play(); }

		public void Play()
		{
			if (!gameObject.activeInHierarchy) return;
			playing = playedNow = true;
			if (clip != null && clip.setPosition != null) clip.setPosition(0);
			// A streamed clip asks its reader for the samples it plays.
			if (clip != null && clip.reader != null) clip.reader(new float[System.Math.Min(clip.samples, 4096)]);
			Heard();
		}

		public void PlayOneShot(AudioClip shot)
		{
			if (!gameObject.activeInHierarchy) return;
			shots.Add(shot);
			Heard();
		}

		// What plays this frame is printed at its end.
		void Heard() { if (!Engine.pendingSounds.Contains(this)) Engine.pendingSounds.Add(this); }

		public void Stop() { playing = false; shots.Clear(); }
		public bool isPlaying { get { return playing; } }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = new Color(50 / 255f, 50 / 255f, 50 / 255f);
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Transform rectTransform { get { return transform; } }
	}

	public class Scrollbar : Behaviour
	{
		public float size;
	}
}

// src/ names these two in using lines only; each needs a type to exist.
namespace UnityEngine.SceneManagement { internal static class Named { } }

namespace UnityEngine.SocialPlatforms { internal static class Named { } }
