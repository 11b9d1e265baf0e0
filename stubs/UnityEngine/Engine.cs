// Stand-in for the Unity engine's player loop and scene loading (not Unity): Engine is the host's
// handle on it (scenes, prefabs, frames); SceneManager, Application and Time are the members the
// game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Pending
		{
			public MonoBehaviour target;
			public string method;
			public float due;
			public float repeat;
			public IEnumerator routine;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<Pending> coroutines = new List<Pending>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static string sceneName = "";
		internal static string sceneToLoad;
		internal static int frame;

		/// <summary>Registers the builder that creates a scene's objects when it loads.</summary>
		public static void AddScene(string name, Action build) { scenes[name] = build; }

		/// <summary>A GameObject outside every scene, to be copied in by Instantiate.</summary>
		public static GameObject Prefab(string name)
		{
			var go = new GameObject(name);
			objects.Remove(go);
			return go;
		}

		/// <summary>Loads a scene at once, as the player does at start-up.</summary>
		public static void Load(string name)
		{
			sceneToLoad = name;
			LoadPending();
		}

		/// <summary>Unloads everything and clears time, input, saved prefs and tweens.</summary>
		public static void Reset()
		{
			Unload();
			frame = 0;
			sceneName = "";
			sceneToLoad = null;
			PlayerPrefs.values.Clear();
			Input.keys.Clear();
			Input.mouseButton0 = false;
			Input.touches.Clear();
			Application.platform = RuntimePlatform.LinuxPlayer;
			DG.Tweening.DOTween.KillAll();
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++)
			{
				frame++;
				foreach (MonoBehaviour m in Behaviours().Where(m => !m.started))
				{
					m.started = true;
					Call(m, "Start", null);
				}
				Send("FixedUpdate");
				foreach (Rigidbody2D body in Active().SelectMany(g => g.components.OfType<Rigidbody2D>()).Where(b => !b.isKinematic))
					body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
				Send("Update");
				DG.Tweening.DOTween.Tick(Time.deltaTime);
				Send("LateUpdate");
				foreach (Pending p in invokes.Where(p => p.due <= Time.time + 0.0001f).ToList())
				{
					if (!p.target || p.repeat < 0) invokes.Remove(p);
					else p.due += p.repeat;
					if (p.target) Call(p.target, p.method, null);
				}
				foreach (Pending p in coroutines.ToList())
					if (!p.target || !Resume(p)) coroutines.Remove(p);
				DestroyQueued();
				LoadPending();
			}
		}

		internal static IEnumerable<GameObject> Active() { return objects.Where(g => g.activeInHierarchy).ToList(); }

		/// <summary>The enabled behaviours of active objects.</summary>
		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.enabled).ToList();
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour m in Behaviours())
				Call(m, message, null);
		}

		/// <summary>Runs a coroutine to its next yield; false once it has finished.</summary>
		internal static bool Resume(Pending p)
		{
			if (p.routine.Current is WWW www && !www.isDone) return true;
			return p.routine.MoveNext();
		}

		/// <summary>Calls a message by name, of any access, as the engine does; false when the
		/// behaviour has no such method. An exception in the script is logged, as the engine does.</summary>
		internal static bool Call(MonoBehaviour m, string name, object arg)
		{
			var key = (m.GetType(), name);
			if (!methods.TryGetValue(key, out MethodInfo method))
				methods[key] = method = m.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return false;
			try
			{
				method.Invoke(m, method.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}

		static void DestroyQueued()
		{
			while (destroyQueue.Count > 0)
			{
				GameObject go = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (go.destroyed) continue;
				foreach (Transform child in go.transform.children.ToList())
					destroyQueue.Add(child.gameObject);
				foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>())
					if (m.started) Call(m, "OnDestroy", null);
				go.destroyed = true;
				objects.Remove(go);
				go.transform.SetParentLocal(null);
			}
		}

		static void Unload()
		{
			destroyQueue.AddRange(objects);
			DestroyQueued();
			invokes.Clear();
			coroutines.Clear();
		}

		static void LoadPending()
		{
			if (sceneToLoad == null) return;
			Unload();
			sceneName = sceneToLoad;
			sceneToLoad = null;
			if (scenes.TryGetValue(sceneName, out Action build)) build();
		}
	}

	public struct Scene
	{
		public string name;
	}

	namespace SceneManagement
	{
		public static class SceneManager
		{
			public static void LoadScene(string sceneName) { Engine.sceneToLoad = sceneName; }

			public static Scene GetActiveScene() { return new Scene { name = Engine.sceneName }; }
		}
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
	}

	public static class Time
	{
		public static float deltaTime { get { return 0.02f; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float time { get { return Engine.frame * 0.02f; } }
	}
}
