// Stand-in for the Unity engine (UnityEngine): time, screen, input, application, preferences, resources,
// box raycasts, cameras and the immediate-mode GUI calls. Nothing is drawn; the screen is 800 x 480.
namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		internal static double now;
		public static float deltaTime { get; internal set; } = 1 / 60f;
		public static float timeSinceLevelLoad { get { return (float)now; } }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 by 480 here, unlike Unity, where Screen reports the real window or display
		/// size.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		internal static int requested = -1;
		public static RuntimePlatform platform { get; internal set; }
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(int index)
		{
			Host.Print("Application.LoadLevel " + index);
			// Only the request is printed and recorded; unlike Unity, this call loads no scene and
			// does not change loadedLevel.
			requested = index;
		}

		public static void Quit()
		{
			Host.Print("Application.Quit");
		}

		public static void OpenURL(string url)
		{
			Host.Print("Application.OpenURL " + url);
		}
	}

	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		/// <summary>
		/// Nothing is written here, unlike Unity, which saves the preferences to persistent
		/// storage.
		/// </summary>
		public static void Save() { }
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		/// <summary>Finds path.* under Resources/ beside the program; a Texture2D takes its size from the PNG header.</summary>
		public static Object Load(string path, Type type)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null)
				return null;
			Object loaded = (Object)Activator.CreateInstance(type);
			loaded.name = Path.GetFileName(path);
			Texture2D texture = loaded as Texture2D;
			if (texture != null)
			{
				byte[] header = File.ReadAllBytes(file);
				texture.width = System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(16));
				texture.height = System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(20));
			}
			return loaded;
		}
	}

	public static class Debug
	{
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class GUI
	{
		public static Color color;
		public static int depth;

		public static void DrawTexture(Rect position, Texture2D image) { }
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivot) { }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		internal int id;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static Vector3 pointer;
		internal static bool button, wasDown, down, up;
		internal static float axis;
		internal static readonly List<Touch> touches = new List<Touch>();

		public static Vector3 mousePosition { get { return pointer; } }
		public static int touchCount { get { return touches.Count; } }

		/// <summary>
		/// The button index is ignored, so every button reads one shared state, unlike Unity, which
		/// tracks each mouse button separately.
		/// </summary>
		public static bool GetMouseButton(int index)
		{
			return button;
		}

		public static bool GetMouseButtonDown(int index)
		{
			return down;
		}

		public static bool GetMouseButtonUp(int index)
		{
			return up;
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		/// <summary>
		/// The axis name is ignored and one shared value is returned, unlike Unity, which reads
		/// each configured axis.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			return axis;
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			return Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity);
		}

		/// <summary>The nearest box the ray enters within maxDistance; boxes holding the origin are skipped.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			foreach (Collider box in Host.Active<Collider>())
			{
				float distance = box.Entry(origin, d);
				if (distance >= 0 && distance <= maxDistance)
				{
					maxDistance = distance;
					hit.collider = box;
					hit.point = origin + d * distance;
				}
			}
			return hit.collider != null;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera[] allCameras { get { return Host.Active<Camera>().ToArray(); } }
		public static Camera main { get { return Host.Active<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); } }

		/// <summary>Orthographic, one world unit a pixel, centred on the camera.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Quaternion r = transform.rotation;
			Vector3 offset = new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, 0);
			return new Ray(transform.position + r * offset, r * new Vector3(0, 0, 1));
		}
	}
}
