// Stand-in for the Unity engine's device side (not Unity): input that the host sets, the camera's
// screen mapping, PlayerPrefs kept in memory, sound and particle components that only keep their
// state, and WWW as a real HTTP GET.
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum KeyCode { LeftArrow, RightArrow, UpArrow, DownArrow }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum RuntimePlatform { WindowsEditor, WindowsPlayer, Android, LinuxPlayer }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>The host holds keys, the left mouse button and touches through the public statics.</summary>
	public static class Input
	{
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static bool mouseButton0;
		public static Vector3 mousePosition;
		public static readonly List<Touch> touches = new List<Touch>();

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && mouseButton0; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	/// <summary>One screen unit is one world unit, measured from the camera's position.</summary>
	public class Camera : Behaviour
	{
		public Vector3 ScreenToWorldPoint(Vector3 position) { return transform.position + position; }
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void Save() { }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	/// <summary>An HTTP GET; text is the body, or empty when the request fails.</summary>
	public class WWW
	{
		readonly Task<string> request;

		public WWW(string url)
		{
			request = Task.Run(async () =>
			{
				try
				{
					using (var client = new HttpClient())
						return await client.GetStringAsync(url);
				}
				catch (HttpRequestException) { return ""; }
				catch (TaskCanceledException) { return ""; }
			});
		}

		public bool isDone { get { return request.IsCompleted; } }
		public string text { get { return isDone ? request.Result : ""; } }
	}
}
