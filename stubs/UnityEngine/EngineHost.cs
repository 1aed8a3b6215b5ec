// Stand-in for the Unity engine: the player loop that the engine runs and the host's part of it
// (scene builders in place of scene files, frames, key presses, application pauses, a restart).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal class Pending
		{
			public MonoBehaviour owner; public string method; public float time;
			public Pending(MonoBehaviour o, string m, float t) { owner = o; method = m; time = t; }
		}

		internal class Routine
		{
			public MonoBehaviour owner; public IEnumerator body;
			public Routine(MonoBehaviour o, IEnumerator b) { owner = o; body = b; }
		}

		internal static readonly List<GameObject> gameObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<Routine> coroutines = new List<Routine>();
		internal static readonly List<Object> pendingDestroys = new List<Object>();
		static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string pendingScene;
		static bool building;
		static float fixedTime;

		/// <summary>Every game object of the running scenes, in creation order.</summary>
		public static IEnumerable<GameObject> GameObjects { get { return gameObjects.Where(g => !g.asset); } }

		/// <summary>The builder that stands for a scene file: it creates that scene's objects.</summary>
		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Keeps a game object out of the scene, as a prefab asset that is only cloned.</summary>
		public static void MarkAsset(GameObject go) { go.asset = true; }

		public static void PressKey(KeyCode key) { Input.pressed.Add(key); }

		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour mb in Live()) Call(mb, "OnApplicationPause", paused);
		}

		/// <summary>Runs frames for that much real time.</summary>
		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f; t += 1f / 60f) Frame();
		}

		/// <summary>One frame of the player loop, about 1/60 s.</summary>
		public static void Frame()
		{
			const float dt = 1f / 60f;
			Time.frameCount++;
			Time.unscaledDeltaTime = dt;
			Time.deltaTime = Time.smoothDeltaTime = dt * Time.timeScale;
			Time.timeSinceLevelLoad += Time.deltaTime;
			StartNew();
			for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime - 1e-5f; fixedTime -= Time.fixedDeltaTime)
			{
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (MonoBehaviour mb in Live()) if (started.Contains(mb)) Call(mb, "FixedUpdate");
				Time.deltaTime = dt * Time.timeScale;
			}
			foreach (MonoBehaviour mb in Live()) if (started.Contains(mb)) Call(mb, "Update");
			foreach (Pending p in invokes.ToArray())
			{
				if (!p.owner) { invokes.Remove(p); continue; }
				p.time -= Time.deltaTime;
				if (p.time > 0) continue;
				invokes.Remove(p);
				Call(p.owner, p.method);
			}
			foreach (Routine r in coroutines.ToArray())
			{
				// Each coroutine is stepped once per frame, after Update and the Invoke timers,
				// and whatever it yields is ignored. So a yielded WaitForSeconds or nested
				// coroutine does not wait here as it would in Unity.
				if (!r.owner || !r.owner.gameObject.activeInHierarchy || !r.body.MoveNext()) coroutines.Remove(r);
			}
			Input.pressed.Clear();
			foreach (Object o in pendingDestroys.ToArray()) DestroyNow(o);
			pendingDestroys.Clear();
			if (pendingScene != null) LoadScene(pendingScene);
		}

		/// <summary>Unloads every object not kept by DontDestroyOnLoad, then builds the scene.</summary>
		public static void LoadScene(string name)
		{
			pendingScene = null;
			foreach (GameObject go in gameObjects.ToArray())
				if (go.transform.parent == null && !go.keptOnLoad) DestroyNow(go);
			Time.timeSinceLevelLoad = 0;
			building = true;
			// A name with no registered builder throws KeyNotFoundException here. Unity's
			// SceneManager.LoadScene instead logs an error for a scene it cannot load.
			try { scenes[name](); }
			finally { building = false; }
			foreach (GameObject go in gameObjects.ToArray())
				if (go.activeInHierarchy) foreach (Component c in go.components.ToArray()) Wake(c);
		}

		/// <summary>A restart of the program: nothing is kept but what was saved.</summary>
		public static void Reset()
		{
			foreach (GameObject go in gameObjects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			gameObjects.Clear(); behaviours.Clear(); invokes.Clear(); coroutines.Clear(); pendingDestroys.Clear();
			awoken.Clear(); started.Clear();
			pendingScene = null;
			fixedTime = 0;
			Time.Reset();
			Input.pressed.Clear();
			PlayerPrefs.Reload();
			Application.isQuitting = false;
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return behaviours.ToArray().Where(mb => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy);
		}

		static void StartNew()
		{
			for (bool any = true; any; )
			{
				any = false;
				foreach (MonoBehaviour mb in Live())
				{
					if (!awoken.Contains(mb) || !started.Add(mb)) continue;
					any = true;
					Call(mb, "Start");
				}
			}
		}

		internal static bool IsAwake(MonoBehaviour mb) { return awoken.Contains(mb); }

		/// <summary>Awake, then OnEnable, the first time a component stands on an active object.</summary>
		internal static void Wake(Component c)
		{
			if (building || !(c is MonoBehaviour mb) || !awoken.Add(mb)) return;
			Call(mb, "Awake");
			if (mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) Call(mb, "OnEnable");
		}

		internal static void ActivationChanged(GameObject go, bool was)
		{
			if (building || go.activeInHierarchy == was) return;
			Propagate(go, !was);
		}

		static void Propagate(GameObject go, bool active)
		{
			if (!go.activeSelf) return;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed || go.activeInHierarchy != active) continue;
				if (!awoken.Contains(mb)) { if (active) Wake(mb); }
				else if (mb.enabled) Call(mb, active ? "OnEnable" : "OnDisable");
			}
			foreach (Transform child in go.transform.children.ToArray()) Propagate(child.gameObject, active);
		}

		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				bool active = go.activeInHierarchy;
				foreach (Component c in go.components.ToArray()) DestroyComponent(c, active);
				go.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				gameObjects.Remove(go);
			}
			else
			{
				var c = (Component)o;
				DestroyComponent(c, c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove(c);
			}
		}

		static void DestroyComponent(Component c, bool active)
		{
			if (c is MonoBehaviour mb && awoken.Contains(mb))
			{
				if (active && mb.enabled) Call(mb, "OnDisable");
				Call(mb, "OnDestroy");
				behaviours.Remove(mb);
			}
			c.destroyed = true;
		}

		static readonly object NoArgument = new object();

		internal static bool Call(MonoBehaviour mb, string method) { return Call(mb, method, NoArgument); }

		/// <summary>Calls a message method by name, public or not, with the value when it takes one.</summary>
		internal static bool Call(MonoBehaviour mb, string method, object value)
		{
			MethodInfo found = null;
			for (Type t = mb.GetType(); t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != method || m.GetParameters().Length > 1) continue;
					if (found == null || m.GetParameters().Length == 1 && value != NoArgument) found = m;
				}
			}
			if (found == null) return false;
			try
			{
				found.Invoke(mb, found.GetParameters().Length == 1 ? new[] { value == NoArgument ? null : value } : null);
			}
			catch (TargetInvocationException e)
			{
				// The message method's own exception is rethrown, which ends the rest of the
				// frame. Unity instead logs an exception thrown from a message such as Update and
				// goes on with the other scripts.
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}
	}
}
