// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): the components and assets the scripts use.
// Colliders are boxes of `size` around the position, turned with nothing; wheels hold values and move nothing.
namespace UnityEngine
{
	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class Texture2D : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public enum AudioRolloffMode { Logarithmic, Linear }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true;
		public AudioRolloffMode rolloffMode;
		public float volume = 1;
		public bool loop;
		public float pitch = 1;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip sound)
		{
			Host.Print("PlayOneShot " + sound);
		}
	}

	public class AnimationState
	{
		public float length;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		/// <summary>The clip last played; Play() plays the first clip given.</summary>
		public string playing;

		public AnimationState this[string clipName]
		{
			get
			{
				AnimationState state;
				if (!states.TryGetValue(clipName, out state))
					states[clipName] = state = new AnimationState();
				return state;
			}
		}

		public void Play()
		{
			playing = states.Keys.FirstOrDefault();
		}

		public void Play(string clipName)
		{
			playing = clipName;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 centerOfMass;
		public float mass = 1;
		public Vector3 velocity;
		public bool isKinematic;
	}

	public class WheelCollider : Component
	{
		public float steerAngle;
		public float brakeTorque;
		public float motorTorque;
		public float rpm;
	}

	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;

		internal bool Overlaps(Collider other)
		{
			Vector3 a = transform.position, b = other.transform.position;
			return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x
				&& Math.Abs(a.y - b.y) * 2 < size.y + other.size.y
				&& Math.Abs(a.z - b.z) * 2 < size.z + other.size.z;
		}

		/// <summary>How far along the unit direction the ray enters the box, or -1 when it misses or starts inside.</summary>
		internal float Entry(Vector3 origin, Vector3 direction)
		{
			Vector3 c = transform.position;
			float[] o = { origin.x - c.x, origin.y - c.y, origin.z - c.z }, d = { direction.x, direction.y, direction.z }, half = { size.x / 2, size.y / 2, size.z / 2 };
			if (Math.Abs(o[0]) <= half[0] && Math.Abs(o[1]) <= half[1] && Math.Abs(o[2]) <= half[2])
				return -1;
			float near = 0, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0)
				{
					if (Math.Abs(o[i]) > half[i])
						return -1;
					continue;
				}
				float t1 = (-half[i] - o[i]) / d[i], t2 = (half[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : -1;
		}
	}

	public class CharacterController : Collider
	{
		/// <summary>Moves along the ground at speed units a second; there is no gravity to apply.</summary>
		public void SimpleMove(Vector3 speed)
		{
			transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
		}

		public void Move(Vector3 motion)
		{
			transform.position += motion;
		}
	}

	public class Collision
	{
		public GameObject gameObject;
		public Vector3 relativeVelocity;
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}
}
