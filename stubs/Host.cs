// Stand-in for the Unity engine: the host's side, what the engine does around the scripts. Members for the
// program that hosts the game: Reset, SceneSetup, Load, Frame, SetPlatform, SetPointer, SetButton, SetAxis,
// SetTouch, LiftTouch, Objects, Components, Prefs and Lines (every line the stand-ins printed).
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public double due;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<Type, List<Component>> components = new Dictionary<Type, List<Component>>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static int frame;

		/// <summary>Called with the level's index on each load: it creates the scene's objects.</summary>
		public static Action<int> SceneSetup;
		public static readonly List<string> Lines = new List<string>();
		public static IReadOnlyList<GameObject> Objects { get { return objects; } }
		public static IDictionary<string, int> Prefs { get { return PlayerPrefs.values; } }

		public static IReadOnlyList<Component> Components(GameObject g)
		{
			return g.components;
		}

		public static void Reset()
		{
			Lines.Clear();
			PlayerPrefs.values.Clear();
			Time.timeScale = 1;
			Application.platform = RuntimePlatform.Android;
			Input.pointer = Vector3.zero;
			Input.button = Input.wasDown = false;
			Input.axis = 0;
			Input.touches.Clear();
			Load(0);
		}

		public static void Load(int level)
		{
			objects.Clear();
			components.Clear();
			routines.Clear();
			touching.Clear();
			Application.requested = -1;
			Application.loadedLevel = level;
			Time.now = 0;
			if (SceneSetup != null)
				SceneSetup(level);
		}

		public static void SetPlatform(int platform) { Application.platform = (RuntimePlatform)platform; }
		public static void SetPointer(float x, float y) { Input.pointer = new Vector3(x, y, 0); }
		public static void SetButton(bool down) { Input.button = down; }
		public static void SetAxis(float value) { Input.axis = value; }

		/// <summary>A finger down: Began on the next frame, Moved when it comes again elsewhere.</summary>
		public static void SetTouch(int id, float x, float y)
		{
			int i = Input.touches.FindIndex(t => t.id == id);
			Touch touch = new Touch { id = id, position = new Vector2(x, y), phase = i < 0 ? TouchPhase.Began : TouchPhase.Moved };
			if (i < 0)
				Input.touches.Add(touch);
			else if (Input.touches[i].position.x != x || Input.touches[i].position.y != y)
				Input.touches[i] = touch;
		}

		public static void LiftTouch(int id)
		{
			int i = Input.touches.FindIndex(t => t.id == id);
			if (i >= 0)
				Input.touches[i] = new Touch { id = id, position = Input.touches[i].position, phase = TouchPhase.Ended };
		}

		/// <summary>One frame of 1/60 s of game time, scaled by Time.timeScale.</summary>
		public static void Frame()
		{
			frame++;
			// A fixed step of timeScale / 60 seconds, whereas Unity measures real frame time.
			Time.deltaTime = Time.timeScale / 60f;
			Time.now += Time.deltaTime;
			Input.down = Input.button && !Input.wasDown;
			Input.up = !Input.button && Input.wasDown;
			Input.wasDown = Input.button;
			List<MonoBehaviour> fresh;
			// Only Start runs before Update here; this loop never calls Awake or OnEnable, which
			// Unity calls first.
			while ((fresh = Active<MonoBehaviour>().Where(b => !b.started).ToList()).Count > 0)
				foreach (MonoBehaviour b in fresh)
				{
					b.started = true;
					Call(b, "Start", null);
				}
			Each("Update");
			foreach (Routine r in routines.ToArray())
				if (r.frame < frame && r.due <= Time.now + 1e-6)
				{
					routines.Remove(r);
					Step(r.owner, r.steps);
				}
			// Physics runs once per frame instead of at Unity's fixed timestep and moves bodies
			// with no collision response. Enter messages are sent even when neither box has a
			// Rigidbody, which Unity requires, and no Stay or Exit messages are sent.
			if (Time.deltaTime > 0)
				Simulate();
			Each("LateUpdate");
			// OnGUI is called once per frame here; Unity may call it several times a frame, once
			// per GUI event.
			Each("OnGUI");
			if (Application.requested >= 0)
				Load(Application.requested);
			Input.touches.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < Input.touches.Count; i++)
				Input.touches[i] = new Touch { id = Input.touches[i].id, position = Input.touches[i].position, phase = TouchPhase.Stationary };
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour b in Active<MonoBehaviour>())
				Call(b, method, null);
		}

		/// <summary>Rigidbodies move by their velocity; a new overlap of two boxes sends the trigger or collision message to both.</summary>
		static void Simulate()
		{
			foreach (Rigidbody body in Active<Rigidbody>())
				if (!body.isKinematic)
					body.transform.position += body.velocity * Time.deltaTime;
			Collider[] boxes = Active<Collider>().ToArray();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < boxes.Length; i++)
				for (int j = i + 1; j < boxes.Length; j++)
				{
					Collider a = boxes[i], b = boxes[j];
					if (!a.Overlaps(b) || !now.Add((a, b)) || touching.Contains((a, b)))
						continue;
					if (a.isTrigger || b.isTrigger)
					{
						Send(a.gameObject, "OnTriggerEnter", b, false);
						Send(b.gameObject, "OnTriggerEnter", a, false);
					}
					else
					{
						Vector3 va = a.rigidbody ? a.rigidbody.velocity : Vector3.zero, vb = b.rigidbody ? b.rigidbody.velocity : Vector3.zero;
						Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject, relativeVelocity = va - vb }, false);
						Send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject, relativeVelocity = vb - va }, false);
					}
				}
			touching = now;
		}

		/// <summary>Components of type T on objects active in the hierarchy, behaviours only while enabled; not those added meanwhile.</summary>
		internal static IEnumerable<T> Active<T>() where T : Component
		{
			List<Component> list;
			if (!components.TryGetValue(typeof(T), out list))
				yield break;
			for (int i = 0, n = list.Count; i < n; i++)
			{
				Behaviour b = list[i] as Behaviour;
				if ((b == null || b.enabled) && list[i].gameObject.activeInHierarchy)
					yield return (T)list[i];
			}
		}

		/// <summary>Files a new component under its type and each base type, for Active.</summary>
		internal static void Register(Component c)
		{
			for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
			{
				List<Component> list;
				if (!components.TryGetValue(t, out list))
					components[t] = list = new List<Component>();
				list.Add(c);
			}
		}

		/// <summary>Runs a coroutine to its next yield and keeps it until that is due.</summary>
		internal static void Step(MonoBehaviour owner, IEnumerator steps)
		{
			if (!steps.MoveNext())
				return;
			WaitForSeconds wait = steps.Current as WaitForSeconds;
			routines.Add(new Routine { owner = owner, steps = steps, due = Time.now + (wait == null ? 0 : wait.seconds), frame = frame });
		}

		internal static void Send(GameObject target, string methodName, object value, bool needsReceiver)
		{
			bool received = false;
			foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToArray())
				if (Method(b, methodName) != null)
				{
					Call(b, methodName, value);
					received = true;
				}
			if (needsReceiver && !received)
				Print("SendMessage " + methodName + " has no receiver on " + target.name);
		}

		internal static object Call(MonoBehaviour target, string methodName, object value)
		{
			MethodInfo m = Method(target, methodName);
			if (m == null)
				return null;
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
			// An exception from a script escapes and ends the frame, whereas Unity logs it and
			// carries on with the other scripts.
			return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		static MethodInfo Method(MonoBehaviour target, string methodName)
		{
			MethodInfo m;
			(Type, string) key = (target.GetType(), methodName);
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = key.Item1.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m;
		}

		internal static void Print(string line)
		{
			Lines.Add(line);
			Console.WriteLine(line);
		}
	}
}
