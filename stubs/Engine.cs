// Stand-in for the Unity engine (UnityEngine): Application, Time, Input, PlayerPrefs, Debug,
// Resources, the built-in components (Camera, AudioSource, Projector, BoxCollider) and Physics.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode { None, Escape }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { English, Chinese, Indonesian, Japanese, Korean, Thai }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Method)]
	public class ContextMenu : Attribute { public ContextMenu(string name) {} }
	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) {} }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public static class Application
	{
		public static int targetFrameRate = 30;
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		/// <summary>
		/// Always false in this stub, unlike Unity, where it is true when running inside the
		/// editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }

		public static void LoadLevel(int index) { Host.Load(index, null); }
		public static AsyncOperation LoadLevelAsync(int index)
		{
			AsyncOperation operation = new AsyncOperation();
			Host.Load(index, operation);
			return operation;
		}
		public static void Quit() { Host.Quit(); }
		/// <summary>
		/// Only logs the URL, unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && Host.down == key; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in this dictionary for one run, unlike Unity's PlayerPrefs, which keeps
		/// them on disk between runs.
		/// </summary>
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>The asset the host registered at the path, else Resources/&lt;path&gt;.txt beside the program, else null.</summary>
		public static Object Load(string path)
		{
			Object asset;
			if (Host.assets.TryGetValue(path, out asset)) return asset;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (!File.Exists(file)) return null;
			return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
		}
		/// <summary>
		/// Empty body: nothing is freed, unlike Unity, which unloads assets that are no longer
		/// referenced.
		/// </summary>
		public static void UnloadUnusedAssets() {}
	}

	public class Material : Object {}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute;
		public float volume = 1f, minDistance = 1f;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// No sound plays and isPlaying stays true, unlike Unity, where it turns false when a clip
		/// that does not loop ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public class Camera : Behaviour
	{
		/// <summary>The Camera of the first active object tagged "MainCamera", enabled or not.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera camera = go.GetComponent<Camera>();
					if (camera) return camera;
				}
				return null;
			}
		}
	}

	public class Projector : Behaviour
	{
		public float orthographicSize;
	}

	public class Collider : Behaviour {}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public static class Physics
	{
		/// <summary>Casts a ray against the boxes of the enabled BoxColliders of active objects (layers are not kept).</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool hit = false;
			Vector3 dir = direction.normalized;
			foreach (GameObject go in Host.Scene())
			{
				BoxCollider box = go.GetComponent<BoxCollider>();
				if (!go.activeInHierarchy || !box || !box.enabled) continue;
				Vector3 scale = go.transform.lossyScale;
				Vector3 middle = go.transform.position + Vector3.Scale(scale, box.center);
				Vector3 half = Vector3.Scale(scale, box.size) * 0.5f;
				float near = 0f, far = distance;
				for (int axis = 0; axis < 3 && near <= far; axis++)
				{
					float o = origin[axis], d = dir[axis], min = middle[axis] - Mathf.Abs(half[axis]), max = middle[axis] + Mathf.Abs(half[axis]);
					if (Mathf.Abs(d) < 1e-6f) { if (o < min || o > max) near = far + 1; continue; }
					float t1 = (min - o) / d, t2 = (max - o) / d;
					near = Mathf.Max(near, Mathf.Min(t1, t2));
					far = Mathf.Min(far, Mathf.Max(t1, t2));
				}
				if (near <= far && (!hit || near < hitInfo.distance))
				{
					hit = true;
					hitInfo.distance = near;
					hitInfo.point = origin + dir * near;
					hitInfo.collider = box;
				}
			}
			return hit;
		}
	}
}
