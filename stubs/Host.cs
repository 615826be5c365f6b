// Stand-in for the Unity engine's player loop: the host that loads levels through the builders
// registered with it, calls the scripts by name (Main, Awake, OnEnable, Start, Update, OnDisable,
// OnDestroy, OnApplicationQuit), delivers messages, runs coroutines and runs one frame a call.
// Used by example/ and the tests only; the game's own code never calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();
		static Dictionary<int, KeyValuePair<string, Action>> levels = new Dictionary<int, KeyValuePair<string, Action>>();
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static List<Component> built;
		internal static int pendingLevel = -1;
		internal static List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static KeyCode pressed = KeyCode.None, down = KeyCode.None;
		internal static int frame;
		static Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();

		/// <summary>Exceptions that the scripts threw; like Unity, the frame goes on after each.</summary>
		public static List<Exception> Errors = new List<Exception>();
		public static bool Quitting { get; internal set; }

		#region The host's calls
		/// <summary>Registers the builder that makes the objects of level <paramref name="index"/>.</summary>
		public static void Level(int index, string name, Action build) { levels[index] = new KeyValuePair<string, Action>(name, build); }

		/// <summary>Registers an asset that Resources.Load finds at <paramref name="path"/>; a GameObject becomes a prefab.</summary>
		public static void Asset(string path, Object asset)
		{
			if (asset is GameObject) Prefab((GameObject)asset);
			assets[path] = asset;
		}

		/// <summary>Marks an object as a prefab asset: outside the scene, it gets no calls and no messages.</summary>
		public static void Prefab(GameObject go) { go.transform.root.gameObject.prefab = true; }

		/// <summary>Presses a key: Input.GetKeyDown is true for it during the next frame.</summary>
		public static void Press(KeyCode key) { pressed = key; }

		/// <summary>Runs one frame; false once the game has quit.</summary>
		public static bool Frame()
		{
			if (Quitting) return false;
			down = pressed; pressed = KeyCode.None;
			frame++;
			// Every frame adds a fixed Time.deltaTime of 1/targetFrameRate, or 1/30 when no rate
			// is set, so 30 frames make one second; Unity measures the real time between frames
			// instead.
			Time.deltaTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
			Time.time += Time.deltaTime;
			foreach (Component c in Live())
				if (c.awoken && !c.started && Enabled(c)) { c.started = true; Call(c, "Start"); }
			foreach (Component c in Live())
				if (c.started && Enabled(c)) Call(c, "Update");
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && Ready(co)) Step(co);
			coroutines.RemoveAll(co => co.done);
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
				if (Time.time >= d.Value) { destroys.Remove(d); DestroyNow(d.Key); }
			if (pendingLevel >= 0 && !Quitting) LoadNow();
			down = KeyCode.None;
			return !Quitting;
		}

		/// <summary>Clears the whole engine but PlayerPrefs, as a new start of the player.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear(); levels.Clear(); assets.Clear(); coroutines.Clear(); destroys.Clear(); loads.Clear(); Errors.Clear();
			built = null; pendingLevel = -1; Application.loadedLevel = -1; Application.loadedLevelName = "";
			Time.time = 0; frame = 0; Quitting = false; pressed = down = KeyCode.None;
		}
		#endregion

		#region Scene
		internal static List<GameObject> Scene() { return objects.Where(go => go.inScene).ToList(); }

		static List<Component> Live()
		{
			List<Component> live = new List<Component>();
			foreach (GameObject go in Scene())
				if (go.activeInHierarchy) live.AddRange(go.components);
			return live;
		}

		internal static List<Transform> Subtree(Transform top)
		{
			List<Transform> all = new List<Transform> { top };
			for (int i = 0; i < all.Count; i++) all.AddRange(all[i].children);
			return all;
		}

		static bool Enabled(Component c) { return !(c is Behaviour) || ((Behaviour)c).enabled; }

		internal static void Added(Component c)
		{
			if (built != null) built.Add(c);
			else Wake(new List<Component> { c });
		}

		static void Wake(IEnumerable<Component> components)
		{
			List<Component> waking = components.Where(c => !c.awoken && !c.destroyed && c.gameObject.inScene && c.gameObject.activeInHierarchy).ToList();
			foreach (Component c in waking) c.awoken = true;
			foreach (Component c in waking) Call(c, "Main");
			foreach (Component c in waking)
			{
				Call(c, "Awake");
				if (Enabled(c) && !c.destroyed) Call(c, "OnEnable");
			}
		}

		internal static void SetActive(GameObject go, bool value, bool recursive)
		{
			List<Transform> subtree = Subtree(go.transform);
			HashSet<GameObject> before = new HashSet<GameObject>(subtree.Select(t => t.gameObject).Where(g => g.activeInHierarchy));
			foreach (Transform t in recursive ? subtree : subtree.Take(1)) t.gameObject.isActive = value;
			if (!go.inScene) return;
			List<Component> woken = new List<Component>();
			foreach (Transform t in subtree)
			{
				GameObject g = t.gameObject;
				if (g.activeInHierarchy == before.Contains(g)) continue;
				foreach (Component c in g.components.ToArray())
				{
					if (!g.activeInHierarchy) { if (c.awoken && Enabled(c)) Call(c, "OnDisable"); }
					else if (!c.awoken) woken.Add(c);
					else if (Enabled(c)) Call(c, "OnEnable");
				}
			}
			Wake(woken);
		}
		#endregion

		#region Script calls and messages
		static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1 && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition()))
							list.Add(m);
				methods[key] = found = list.ToArray();
			}
			return found;
		}

		/// <summary>Calls a script's method by name, as Unity does; a coroutine method is started.</summary>
		internal static void Call(Component c, string name) { Invoke(c, name, null, false, true); }

		internal static object Invoke(Component c, string name, object value, bool hasValue, bool startRoutine)
		{
			MethodInfo[] found = Methods(c.GetType(), name);
			MethodInfo withValue = found.FirstOrDefault(m => m.GetParameters().Length == 1);
			MethodInfo without = found.FirstOrDefault(m => m.GetParameters().Length == 0);
			MethodInfo method = hasValue && withValue != null ? withValue : without;
			if (method == null)
			{
				if (withValue != null) Debug.Log("Failed to call function " + name + " of class " + c.GetType().Name + ": it requires a parameter");
				return null;
			}
			object[] args = new object[0];
			if (method.GetParameters().Length == 1)
			{
				Type type = method.GetParameters()[0].ParameterType;
				// A value whose type does not fit the parameter is converted here: the "3" of a
				// word like "OnItemSelect:3" reaches an int parameter as 3, and an enum parameter
				// is parsed from the value's text; Unity's SendMessage does no such conversion.
				if (value != null && !type.IsInstanceOfType(value) && value is IConvertible)
					value = type.IsEnum ? Enum.Parse(type, value.ToString()) : Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
				args = new object[] { value == null && type.IsValueType ? Activator.CreateInstance(type) : value };
			}
			try
			{
				object result = method.Invoke(c, args);
				if (startRoutine && result is IEnumerator && c is MonoBehaviour)
					StartCoroutine((MonoBehaviour)c, (IEnumerator)result);
				return result;
			}
			catch (TargetInvocationException e)
			{
				Errors.Add(e.InnerException);
				Debug.Log(e.InnerException.ToString());
				return null;
			}
		}

		internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			if (!go.inScene || !go.activeInHierarchy) return;
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (!c.destroyed && Methods(c.GetType(), name).Length > 0)
				{
					received = true;
					Invoke(c, name, value, hasValue, true);
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + name + " has no receiver!");
		}

		internal static void Broadcast(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			// The options argument is ignored and every object in the subtree gets the message
			// without a required receiver, so nothing is logged when none answers, while Unity's
			// BroadcastMessage with RequireReceiver reports an error then.
			foreach (Transform t in Subtree(go.transform)) Send(t.gameObject, name, value, hasValue, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>Sends a message to every active object, as NGUI's and the plugins' broadcasts do.</summary>
		public static void SendToAll(string name, object value, bool hasValue)
		{
			foreach (GameObject go in Scene()) Send(go, name, value, hasValue, SendMessageOptions.DontRequireReceiver);
		}
		#endregion

		#region Coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine co in coroutines) if (co.owner == owner && co.name == name) co.done = true;
		}

		static bool Ready(Coroutine co)
		{
			if (!co.owner || !co.owner.gameObject.activeInHierarchy) { co.done = true; return false; }
			return frame >= co.resumeFrame && Time.time + 0.0001f >= co.resumeTime
				&& (co.waitFor == null || co.waitFor.done) && (co.waitLoad == null || co.waitLoad.isDone);
		}

		static void Step(Coroutine co)
		{
			co.waitFor = null; co.waitLoad = null; co.resumeTime = 0;
			try
			{
				if (!co.routine.MoveNext()) { co.done = true; return; }
			}
			catch (Exception e)
			{
				Errors.Add(e);
				Debug.Log(e.ToString());
				co.done = true;
				return;
			}
			object current = co.routine.Current;
			co.resumeFrame = frame + 1;
			if (current is WaitForSeconds) co.resumeTime = Time.time + ((WaitForSeconds)current).seconds;
			else if (current is Coroutine) co.waitFor = (Coroutine)current;
			else if (current is IEnumerator) co.waitFor = StartCoroutine(co.owner, (IEnumerator)current);
			else if (current is AsyncOperation) co.waitLoad = (AsyncOperation)current;
		}
		#endregion

		#region Destroying, copying and loading
		internal static void DestroyLater(Object obj, float delay)
		{
			if (obj) destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is Component && !(obj is Transform))
			{
				Component c = (Component)obj;
				Retire(c);
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			foreach (Transform t in Subtree(go.transform))
				foreach (Component c in t.gameObject.components.ToArray()) Retire(c);
			foreach (Transform t in Subtree(go.transform))
			{
				t.gameObject.destroyed = true;
				objects.Remove(t.gameObject);
			}
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		}

		static void Retire(Component c)
		{
			if (c.destroyed) return;
			if (c.awoken && Enabled(c) && c.gameObject.activeInHierarchy) Call(c, "OnDisable");
			if (c.awoken) Call(c, "OnDestroy");
			c.destroyed = true;
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			List<Component> made = new List<Component>();
			GameObject copy = Copy(source, copies, made);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.localPosition = position.Value;
			if (rotation.HasValue) copy.transform.localRotation = rotation.Value;
			foreach (KeyValuePair<Object, Object> pair in copies)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, copies);
			Wake(made);
			return copies[original];
		}

		static GameObject Copy(GameObject source, Dictionary<Object, Object> copies, List<Component> made)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.isActive = source.isActive;
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component component = (Component)Activator.CreateInstance(c.GetType(), true);
				component.gameObject = copy;
				copy.components.Add(component);
				copies[c] = component;
				made.Add(component);
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = Copy(child.gameObject, copies, made);
				childCopy.transform.parent = copy.transform;
				childCopy.transform.localPosition = child.localPosition;
				childCopy.transform.localRotation = child.localRotation;
			}
			return copy;
		}

		static void CopyFields(Object source, Object copy, Dictionary<Object, Object> copies)
		{
			if (source is Behaviour) ((Behaviour)copy).enabled = ((Behaviour)source).enabled;
			// Only public instance fields are copied, [NonSerialized] ones included, which Unity's
			// Instantiate leaves at their defaults, while private [SerializeField] fields, which
			// Unity copies, stay at their constructor values; lists and class instances are shared
			// with the original, not copied as Unity does.
			foreach (FieldInfo field in source.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				object value = field.GetValue(source);
				if (value is Object && copies.ContainsKey((Object)value)) value = copies[(Object)value];
				else if (value is Object[])
				{
					Object[] array = (Object[])((Object[])value).Clone();
					for (int i = 0; i < array.Length; i++)
						if (array[i] != null && copies.ContainsKey(array[i])) array[i] = copies[array[i]];
					value = array;
				}
				field.SetValue(copy, value);
			}
		}

		internal static void Load(int level, AsyncOperation operation)
		{
			pendingLevel = level;
			if (operation != null) loads.Add(operation);
		}

		static void LoadNow()
		{
			int level = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject go in Scene())
				if (go.transform.parent == null && !go.kept) DestroyNow(go);
			Application.loadedLevel = level;
			KeyValuePair<string, Action> builder;
			bool known = levels.TryGetValue(level, out builder);
			// A level with no registered builder still counts as loaded, named "Level" plus its
			// index, with an empty scene, since the old roots are already gone; Unity refuses a
			// level missing from the build settings and keeps the current scene.
			Application.loadedLevelName = known ? builder.Key : "Level" + level;
			Debug.Log("Level " + level + " (" + Application.loadedLevelName + ") loaded");
			if (known)
			{
				built = new List<Component>();
				try { builder.Value(); }
				finally
				{
					List<Component> made = built;
					built = null;
					Wake(made);
				}
			}
			foreach (AsyncOperation operation in loads) operation.isDone = true;
			loads.Clear();
		}

		internal static void Quit()
		{
			foreach (Component c in Live()) Call(c, "OnApplicationQuit");
			foreach (GameObject go in Scene())
				if (go.transform.parent == null) DestroyNow(go);
			Quitting = true;
		}
		#endregion
	}
}
