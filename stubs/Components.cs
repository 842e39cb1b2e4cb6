// Stand-in for Unity's built-in assets and components that the game uses: Sprite, Material,
// SpriteRenderer, Animator, ParticleSystem, Collider2D, BoxCollider2D, PolygonCollider2D, Camera
// and AudioSource. Nothing is drawn; they keep the values the game sets so the host can show them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Sprite : Object
	{
		public Bounds bounds { get; private set; }

		/// <summary>
		/// A blank named sprite of the given size (host API; Unity makes sprites from textures).
		/// </summary>
		public static Sprite Create(string name, float width, float height)
		{
			Sprite sprite = new Sprite();
			sprite.name = name;
			sprite.bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0f));
			return sprite;
		}

		/// <summary>
		/// The sprite's rectangle, centred on its origin.
		/// </summary>
		public int GetPhysicsShape(int shapeIdx, List<Vector2> physicsShape)
		{
			float x = bounds.size.x * 0.5f;
			float y = bounds.size.y * 0.5f;
			physicsShape.Clear();
			physicsShape.Add(new Vector2(-x, -y));
			physicsShape.Add(new Vector2(-x, y));
			physicsShape.Add(new Vector2(x, y));
			physicsShape.Add(new Vector2(x, -y));
			return physicsShape.Count;
		}
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset { get; set; }
	}

	public sealed class SpriteRenderer : Component
	{
		private Vector2 explicitSize;
		internal bool sizeSet;

		public bool enabled { get; set; } = true;
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;

		/// <summary>
		/// The sprite's size until a size is set.
		/// </summary>
		public Vector2 size
		{
			get { return sizeSet ? explicitSize : (sprite == null ? Vector2.zero : (Vector2)sprite.bounds.size); }
			set
			{
				explicitSize = value;
				sizeSet = true;
			}
		}

		/// <summary>
		/// Centred on the object's position, its size scaled by the accumulated scale.
		/// </summary>
		public Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(size.x * scale.x, size.y * scale.y, 0f));
			}
		}
	}

	/// <summary>
	/// The scene binds actions to trigger names (its stand-in for animation clips); SetTrigger
	/// records the trigger and runs them, even on an inactive object. Instantiate copies no clips.
	/// </summary>
	public sealed class Animator : Behaviour
	{
		[NonSerialized] private Dictionary<string, Action> clips = new Dictionary<string, Action>();

		[field: NonSerialized] public string lastTrigger { get; private set; }

		public void Bind(string trigger, Action clip)
		{
			clips.TryGetValue(trigger, out Action bound);
			clips[trigger] = bound + clip;
		}

		public void SetTrigger(string name)
		{
			lastTrigger = name;
			if (clips.TryGetValue(name, out Action clip))
			{
				clip?.Invoke();
			}
		}
	}

	/// <summary>
	/// Emitted particles sit at the system's position and live 3 s of game time; they do not move
	/// by themselves.
	/// </summary>
	public sealed class ParticleSystem : Component
	{
		internal const float cLifetime = 3f;

		[NonSerialized] private List<Particle> particles = new List<Particle>();

		public struct Particle
		{
			public Vector3 position { get; set; }
			public float remainingLifetime { get; set; }
		}

		public int particleCount => particles.Count;

		/// <summary>
		/// Nothing is emitted over time here, so playing and stopping change nothing.
		/// </summary>
		public void Play()
		{
		}

		public void Stop()
		{
		}

		public void Emit(int count)
		{
			for (int i = 0; i < count; i++)
			{
				Particle particle = new Particle();
				particle.position = transform.position;
				particle.remainingLifetime = cLifetime;
				particles.Add(particle);
			}
		}

		public int GetParticles(Particle[] particles)
		{
			int count = Math.Min(particles.Length, this.particles.Count);
			this.particles.CopyTo(0, particles, 0, count);
			return count;
		}

		public void SetParticles(Particle[] particles, int size)
		{
			this.particles.Clear();
			for (int i = 0; i < size && i < particles.Length; i++)
			{
				this.particles.Add(particles[i]);
			}
		}

		/// <summary>
		/// The host's frame update: lifetimes run down and spent particles go.
		/// </summary>
		internal void Tick(float deltaTime)
		{
			for (int i = particles.Count - 1; i >= 0; i--)
			{
				Particle particle = particles[i];
				particle.remainingLifetime -= deltaTime;
				if (particle.remainingLifetime <= 1e-4f)
				{
					particles.RemoveAt(i);
				}
				else
				{
					particles[i] = particle;
				}
			}
		}
	}

	public class Collider2D : Behaviour
	{
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1f, 1f);
	}

	public sealed class PolygonCollider2D : Collider2D
	{
		private List<Vector2[]> paths = new List<Vector2[]> { new Vector2[0] };

		public int pathCount => paths.Count;

		public void SetPath(int index, Vector2[] points)
		{
			while (paths.Count <= index)
			{
				paths.Add(new Vector2[0]);
			}
			paths[index] = (Vector2[])points.Clone();
		}
	}

	public sealed class Camera : Behaviour
	{
		/// <summary>
		/// The first active camera tagged "MainCamera".
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (Component component in Engine.components)
				{
					if (component is Camera camera && camera.enabled && Engine.IsFindable(camera) && camera.tag == "MainCamera")
					{
						return camera;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Orthographic, one world unit per pixel; the screen's centre is the camera's x and y.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 camera = transform.position;
			return new Vector3(camera.x + position.x - Screen.width * 0.5f, camera.y + position.y - Screen.height * 0.5f, position.z);
		}
	}

	public sealed class AudioSource : Behaviour
	{
		public bool mute { get; set; }
	}
}
