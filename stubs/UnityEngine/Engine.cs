// Part of a stand-in for the Unity engine: the player loop (Awake, Start, FixedUpdate, physics,
// Update, coroutines, destroys), scenes, and a small non-engine entry for the start and the tests.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
		static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<AudioSource> pendingSounds = new List<AudioSource>();
		static bool loading;
		static string pendingLoad;
		static float fixedTime;
		internal static int frameCount;

		/// <summary>Where print, Debug.Log and the sounds go.</summary>
		public static System.IO.TextWriter Out = System.Console.Out;

		/// <summary>The plain file that keeps PlayerPrefs.</summary>
		public static string PrefsPath = "PlayerPrefs.txt";

		public static void RegisterScene(string name, System.Action build) { scenes[name] = build; }

		/// <summary>Clears the scene, builds the one registered under that name and wakes it.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject g in all.ToArray()) DestroyNow(g);
			all.Clear(); pendingStart.Clear(); pendingDestroy.Clear(); coroutines.Clear(); pendingSounds.Clear();
			loading = true;
			try { scenes[name](); }
			finally { loading = false; }
			foreach (GameObject g in all.ToArray()) if (g.transform.parentT == null) Wake(g);
		}

		internal static void RequestLoad(string name) { pendingLoad = name; }

		/// <summary>Takes a GameObject and its children out of the scene: a prefab, which only its clones play.</summary>
		public static GameObject Prefab(GameObject go)
		{
			foreach (GameObject g in Hierarchy(go)) { g.inScene = false; all.Remove(g); }
			return go;
		}

		public static void SetAxis(string axis, float value) { Input.nextAxes[axis] = value; }
		public static void SetButton(string button, bool held) { if (held) Input.nextButtons.Add(button); else Input.nextButtons.Remove(button); }
		public static void SetKey(KeyCode key, bool held) { if (held) Input.nextKeys.Add(key); else Input.nextKeys.Remove(key); }
		public static void SetTouch(Vector2? delta) { Input.nextTouch = delta; }

		/// <summary>Runs one frame of the player loop.</summary>
		public static void Frame()
		{
			frameCount++;
			// Each frame advances simulated time by exactly 1 / targetFrameRate seconds, or 1/60
			// when it is unset, instead of the measured frame time Unity uses. At 30 frames a
			// second a frame adds about 0.033 s times timeScale, so the fixed loop below runs once
			// on some frames and twice on others.
			Time.unscaled = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
			Time.time += Time.deltaTime;
			Input.NextFrame();
			RunStarts();
			fixedTime += Time.deltaTime;
			while (fixedTime >= Time.fixedDeltaTime)
			{
				fixedTime -= Time.fixedDeltaTime;
				Time.inFixed = true;
				Call("FixedUpdate");
				Physics.Step();
				Time.inFixed = false;
				RunStarts();
			}
			// Frame calls no LateUpdate: unlike Unity, behaviours get only FixedUpdate and Update
			// here, and coroutines are resumed right after Update.
			Call("Update");
			ResumeCoroutines();
			ProcessDestroys();
			foreach (AudioSource s in pendingSounds)
			{
				if (s.playedNow && s.playing && !s.mute && s.clip != null) Out.WriteLine("sound: " + s.clip.name);
				s.playedNow = false;
				foreach (AudioClip shot in s.shots) if (!s.mute) Out.WriteLine("sound: " + shot.name);
				s.shots.Clear();
			}
			pendingSounds.Clear();
			if (pendingLoad != null) { string n = pendingLoad; pendingLoad = null; LoadScene(n); }
		}

		/// <summary>Quits: OnApplicationQuit, then OnDestroy for everything, then PlayerPrefs are written.</summary>
		public static void Quit()
		{
			Call("OnApplicationQuit");
			ProcessDestroys();
			foreach (GameObject g in all.ToArray()) DestroyNow(g);
			PlayerPrefs.Save();
		}

		/// <summary>The text renderer: a line for each visible UI element, in hierarchy order, and for each object with a Rigidbody.</summary>
		public static string Render()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (GameObject g in all) if (g.transform.parentT == null) Render(g, sb);
			return sb.ToString();
		}

		static void Render(GameObject g, System.Text.StringBuilder sb)
		{
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.components)
			{
				if (c is UI.Text t && !string.IsNullOrEmpty(t.text))
				{
					Color32 k = t.color;
					sb.AppendLine(g.name + " #" + k.r.ToString("X2") + k.g.ToString("X2") + k.b.ToString("X2") + " " + t.text);
				}
				if (c is UI.Image i && i.sprite != null) sb.AppendLine(g.name + " [" + i.sprite.name + "]");
				if (c is UI.Scrollbar s) sb.AppendLine(g.name + " bar " + s.size.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
				if (c is Rigidbody) sb.AppendLine(g.name + " at " + g.transform.position);
			}
			foreach (Transform child in g.transform.children) Render(child.go, sb);
		}

		internal static void Register(GameObject g) { g.inScene = true; all.Add(g); }

		static List<GameObject> Hierarchy(GameObject root)
		{
			List<GameObject> list = new List<GameObject> { root };
			for (int i = 0; i < list.Count; i++) foreach (Transform c in list[i].transform.children) list.Add(c.go);
			return list;
		}

		/// <summary>Awake for every component of an active object that has not woken, then Start before its first Update.</summary>
		internal static void Wake(GameObject g)
		{
			if (loading || !g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray())
			{
				if (c.awoken || c.destroyed) continue;
				c.awoken = true;
				c.OnWake();
				if (c is MonoBehaviour mb) { pendingStart.Add(mb); Invoke(mb, "Awake"); }
			}
			foreach (Transform child in g.transform.children.ToArray()) Wake(child.go);
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in pendingStart.ToArray())
			{
				if (mb.destroyed) { pendingStart.Remove(mb); continue; }
				if (!mb.enabled || !mb.go.activeInHierarchy) continue;
				pendingStart.Remove(mb);
				mb.started = true;
				if (Invoke(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine, null);
			}
		}

		static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();

		static object Invoke(MonoBehaviour mb, string name)
		{
			System.Type type = mb.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo m))
				methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
			if (m == null) return null;
			try { return m.Invoke(mb, null); }
			catch (TargetInvocationException e) { Report(e.InnerException); return null; }
		}

		// An exception in a script is printed and the frame goes on, as in the engine.
		static void Report(System.Exception e)
		{
			// Only the first three lines of the exception text reach Out, where Unity logs the
			// whole stack trace as an error.
			string[] lines = e.ToString().Split('\n');
			Out.WriteLine(string.Join("\n", lines, 0, System.Math.Min(3, lines.Length)));
		}

		static void Call(string name)
		{
			foreach (GameObject g in all.ToArray())
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour mb && mb.started && mb.enabled && !mb.destroyed && g.activeInHierarchy) Invoke(mb, name);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, method = method };
			Step(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}

		internal static void StopCoroutine(MonoBehaviour owner, string method)
		{
			foreach (Coroutine c in coroutines) if (c.owner == owner && c.method == method) c.done = true;
		}

		static void Step(Coroutine c)
		{
			c.steppedFrame = frameCount;
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
				c.wakeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
				// A yielded routine or coroutine is waited for until it is done.
				c.waitFor = c.routine.Current is IEnumerator inner ? StartCoroutine(c.owner, inner, null) : c.routine.Current as Coroutine;
			}
			catch (System.Exception e) { Report(e); c.done = true; }
		}

		// After Update: null resumes on the next frame, WaitForSeconds once its scaled time has passed,
		// a yielded routine once it is done.
		static void ResumeCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.done && (!c.owner || !c.owner.go.activeInHierarchy)) c.done = true;
				if (!c.done && c.steppedFrame != frameCount && Time.time >= c.wakeAt && (c.waitFor == null || c.waitFor.done)) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void Destroy(Object obj)
		{
			if (obj && !pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
		}

		static void ProcessDestroys()
		{
			while (pendingDestroy.Count > 0)
			{
				Object o = pendingDestroy[0];
				pendingDestroy.RemoveAt(0);
				if (o is GameObject g) DestroyNow(g);
				else if (o is Component c && c) { if (c is MonoBehaviour mb && mb.awoken) Invoke(mb, "OnDestroy"); c.destroyed = true; c.go.components.Remove(c); }
			}
		}

		static void DestroyNow(GameObject root)
		{
			if (!root) return;
			foreach (GameObject g in Hierarchy(root))
			{
				foreach (Component c in g.components)
					if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Invoke(mb, "OnDestroy");
				foreach (Component c in g.components) c.destroyed = true;
				g.destroyed = true;
				all.Remove(g);
			}
			if (root.transform.parentT != null) root.transform.parentT.children.Remove(root.transform);
		}

		/// <summary>Instantiate: clones the whole hierarchy; references into it point at the clone, and lists are the clone's own.</summary>
		internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation)
		{
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(original, null, map);
			foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
				if (pair.Key is Component src && !(src is Transform)) CopyFields(src, (Component)pair.Value, map);
			copy.transform.local = position ?? original.transform.position;
			copy.transform.rot = rotation ?? original.transform.rot;
			copy.name = original.name + "(Clone)";
			foreach (GameObject g in Hierarchy(copy)) Register(g);
			Wake(copy);
			return copy;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.name, false) { tag = src.tag, active = src.active };
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.local = src.transform.local;
			g.transform.scale = src.transform.scale;
			g.transform.rot = src.transform.rot;
			if (parent != null) { g.transform.parentT = parent; parent.children.Add(g.transform); }
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component nc = (Component)System.Activator.CreateInstance(c.GetType(), true);
				nc.go = g;
				g.components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in src.transform.children) CloneTree(child.go, g.transform, map);
			return g;
		}

		// The engine's own components copy every field; scripts copy the serialized ones (public or
		// [SerializeField]), and keep their initializers for the rest.
		static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			for (System.Type t = src.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					// Unlike Unity, the field's type is not checked. A public script field that
					// Unity would not serialize, such as a Dictionary, is still copied, and Map
					// returns it as the same object, so the clone shares it with the original.
					if (t.Assembly != typeof(Engine).Assembly && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(dst, Map(f.GetValue(src), map));
				}
		}

		static object Map(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			if (map.TryGetValue(value, out object mapped)) return mapped;
			// Each Material reached through a copied field becomes a new Material with the same
			// color and name. Unity's Instantiate instead leaves a clone's field pointing at the
			// same material asset as the original.
			if (value is Material m) return new Material { color = m.color, name = m.name };
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)System.Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Map(item, map));
				return copy;
			}
			if (value is System.Array array)
			{
				System.Array copy = (System.Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Map(array.GetValue(i), map), i);
				return copy;
			}
			return value;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Simulated time: one frame is 1 / Application.targetFrameRate; the fixed step inside FixedUpdate.</summary>
	public static class Time
	{
		internal static float unscaled = 1f / 60;
		internal static bool inFixed;
		internal const float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		/// <summary>
		/// Inside FixedUpdate this still reports the time of the current frame, where Unity reports
		/// the fixed-step time instead.
		/// </summary>
		public static float time { get; internal set; }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : unscaled * timeScale; } }
	}

	public enum KeyCode { None, A, S, Space, Joystick1Button16, Joystick2Button16, Joystick3Button16 }

	public struct Touch
	{
		public Vector2 deltaPosition;
	}

	/// <summary>The input of this frame, as the entry set it for the next frame.</summary>
	public static class Input
	{
		internal static readonly Dictionary<string, float> nextAxes = new Dictionary<string, float>();
		internal static readonly HashSet<string> nextButtons = new HashSet<string>();
		internal static readonly HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
		internal static Vector2? nextTouch;
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<string> buttons = new HashSet<string>(), lastButtons = new HashSet<string>();
		static HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
		static Vector2? touch;

		internal static void NextFrame()
		{
			axes = new Dictionary<string, float>(nextAxes);
			lastButtons = buttons; buttons = new HashSet<string>(nextButtons);
			lastKeys = keys; keys = new HashSet<KeyCode>(nextKeys);
			touch = nextTouch;
		}

		public static float GetAxisRaw(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
		public static bool GetButtonDown(string buttonName) { return buttons.Contains(buttonName) && !lastButtons.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return !buttons.Contains(buttonName) && lastButtons.Contains(buttonName); }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !lastKeys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !keys.Contains(key) && lastKeys.Contains(key); }
		public static int touchCount { get { return touch.HasValue ? 1 : 0; } }
		/// <summary>
		/// The index is ignored: any index gives the single touch, where Unity rejects an index
		/// that is not below touchCount. With no touch, touch.Value throws
		/// InvalidOperationException.
		/// </summary>
		public static Touch GetTouch(int index) { return new Touch { deltaPosition = touch.Value }; }
	}

	/// <summary>Kept in a plain file (Engine.PrefsPath), one key=value a line; written on Save and at quit.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;
		static string loadedFrom;

		static Dictionary<string, int> Values
		{
			get
			{
				if (values != null && loadedFrom == Engine.PrefsPath) return values;
				values = new Dictionary<string, int>();
				loadedFrom = Engine.PrefsPath;
				if (System.IO.File.Exists(loadedFrom))
					foreach (string line in System.IO.File.ReadAllLines(loadedFrom))
					{
						int eq = line.IndexOf('=');
						if (eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1), System.Globalization.CultureInfo.InvariantCulture);
					}
				return values;
			}
		}

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static int GetInt(string key) { return Values.TryGetValue(key, out int v) ? v : 0; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> p in Values) lines.Add(p.Key + "=" + p.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
			System.IO.File.WriteAllLines(Engine.PrefsPath, lines);
		}
	}

	public enum SystemLanguage { Catalan, ChineseSimplified, ChineseTraditional, English, French, German, Italian, Japanese, Portuguese, Russian, Spanish, Unknown }

	public static class Application
	{
		public static int targetFrameRate = -1;

		/// <summary>From the LANG variable: es_ES.UTF-8 gives Spanish; a language not listed gives Unknown.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = System.Environment.GetEnvironmentVariable("LANG") ?? "";
				string code = lang.Split('.', '@')[0];
				switch (code.Split('_')[0])
				{
					case "ca": return SystemLanguage.Catalan;
					case "zh": return code.EndsWith("TW") || code.EndsWith("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
					case "en": return SystemLanguage.English;
					case "fr": return SystemLanguage.French;
					case "de": return SystemLanguage.German;
					case "it": return SystemLanguage.Italian;
					case "ja": return SystemLanguage.Japanese;
					case "pt": return SystemLanguage.Portuguese;
					case "ru": return SystemLanguage.Russian;
					case "es": return SystemLanguage.Spanish;
					default: return SystemLanguage.Unknown;
				}
			}
		}

		/// <summary>Loads the scene the start registered under that name, at the end of this frame.</summary>
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 720 by 1280 portrait size, whereas Unity reports the size of the actual window
		/// or display.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}

	public static class Cursor
	{
		/// <summary>
		/// Assigning only stores the flag; unlike Unity, nothing shows or hides a cursor.
		/// </summary>
		public static bool visible = true;
	}

	public static class Debug
	{
		/// <summary>
		/// A null message writes an empty line here, while Unity logs the word Null.
		/// </summary>
		public static void Log(object message) { Engine.Out.WriteLine(message); }
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
	}

	public static class RenderSettings
	{
		public static Color fogColor;
	}
}
