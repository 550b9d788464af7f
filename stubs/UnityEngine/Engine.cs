// Stand-in for the Unity player loop. EngineHost is the host's handle (scene loading, frames,
// input); Engine holds the running scene: objects, lifecycle messages found by name through
// reflection (private ones too), coroutines, Invoke, deferred Destroy and BoxCollider triggers.
//
// One frame (EngineHost.Step, 1/frameRate s): input of the frame, time advances, Start of new
// behaviours, triggers (OnTriggerEnter), Update, OnFrame hooks (tweens, plug-ins), due
// Invokes, coroutines, LateUpdate, WaitForEndOfFrame coroutines, then pending Destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static bool quitRequested;
		// frames a second of simulated time: the length of a step and the steps of Run
		public static int frameRate = 60;
		public static Action<string> Print = Console.WriteLine;
		// per-frame hook for other stand-ins, runs after Update
		public static event Action OnFrame;
		// raised by Reset, so other stand-ins can drop their static state
		public static event Action OnReset;
		// exceptions thrown by game code inside messages, coroutines, Invoke and hooks (each is printed)
		public static int errorCount;

		// Destroys all objects, time 0, clears input, coroutines, invokes and tweens, re-reads PlayerPrefs,
		// seeds the random numbers anew.
		public static void Reset()
		{
			foreach (GameObject go in Engine.allObjects)
			{
				go.wasDestroyed = true;
				foreach (Component c in go.componentList) c.wasDestroyed = true;
			}
			Engine.allObjects.Clear();
			Engine.behaviours.Clear();
			Engine.colliders.Clear();
			Engine.coroutines.Clear();
			Engine.invokes.Clear();
			Engine.pendingDestroys.Clear();
			Engine.triggerPairs.Clear();
			Engine.loading = false;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Load();
			Random.seed = new System.Random().Next();
			quitRequested = false;
			errorCount = 0;
			if (OnReset != null) OnReset();
		}

		// Builds a scene the way Unity loads one: inside `build` no Awake/OnEnable runs, so the
		// host can add components and set their inspector fields first; afterwards every active
		// object gets Awake and OnEnable (in creation order, parents before children).
		public static void LoadScene(Action build)
		{
			Engine.loading = true;
			try
			{
				build();
			}
			finally
			{
				Engine.loading = false;
			}
			foreach (GameObject go in Engine.allObjects.ToArray())
			{
				if (go.transform.parentTransform == null) Engine.Sync(go);
			}
		}

		// A prefab asset: outside the scene (no messages, not found by Find), cloned by Instantiate.
		// Build its children under it as usual.
		public static GameObject NewPrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.isPrefabAsset = true;
			return go;
		}

		public static void Step()
		{
			Input.BeginFrame();
			Time.Advance();
			foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
			{
				if (!mb.startCalled && Engine.Runs(mb))
				{
					mb.startCalled = true;
					Engine.Call(mb, "Start");
				}
			}
			Engine.Triggers();
			foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
			{
				if (mb.startCalled && Engine.Runs(mb)) Engine.Call(mb, "Update");
			}
			if (OnFrame != null)
			{
				foreach (Action hook in OnFrame.GetInvocationList())
				{
					try
					{
						hook();
					}
					catch (Exception e)
					{
						Engine.Report(e);
					}
				}
			}
			Engine.RunInvokes();
			Engine.RunCoroutines(false);
			foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
			{
				if (mb.startCalled && Engine.Runs(mb)) Engine.Call(mb, "LateUpdate");
			}
			Engine.RunCoroutines(true);
			Engine.ProcessDestroys();
		}

		// Steps until that much unscaled time has passed (or Application.Quit was called).
		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds * frameRate - 0.001f);
			for (int i = 0; i < frames && !quitRequested; i++) Step();
		}

		public static void PressKey(KeyCode key)
		{
			Input.pendingKeys.Add(key);
		}

		public static void PressButton(string name)
		{
			Input.pendingButtons.Add(name);
		}
	}

	internal static class Engine
	{
		internal class PendingInvoke
		{
			public MonoBehaviour behaviour;
			public string method;
			public float time;
			public int frame;
		}

		internal static List<GameObject> allObjects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Collider> colliders = new List<Collider>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal static List<Object> pendingDestroys = new List<Object>();
		internal static HashSet<long> triggerPairs = new HashSet<long>();
		internal static bool loading;
		static Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
		static Dictionary<MethodInfo, ParameterInfo[]> paramCache = new Dictionary<MethodInfo, ParameterInfo[]>();

		internal static void Report(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			EngineHost.errorCount++;
			EngineHost.Print("Exception: " + e);
		}

		// ---------------- components and lifecycle ----------------

		internal static Component CreateComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.ownerObject = go;
			go.componentList.Add(c);
			if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
			if (c is Collider) colliders.Add((Collider)c);
			return c;
		}

		internal static bool Runs(MonoBehaviour mb)
		{
			return !mb.wasDestroyed && mb.enabledState && mb.awakeCalled && mb.ownerObject.activeInScene;
		}

		// Brings the object's subtree in line with its activation: Awake on first activation,
		// OnEnable/OnDisable on changes; coroutines stop on deactivation.
		internal static void Sync(GameObject go)
		{
			if (loading || go.wasDestroyed) return;
			foreach (Component c in go.componentList.ToArray()) SyncComponent(c);
			foreach (Transform child in go.transform.childList.ToArray()) Sync(child.gameObject);
		}

		internal static void SyncComponent(Component c)
		{
			if (loading || c.wasDestroyed) return;
			if (c.ownerObject.activeInScene)
			{
				if (!c.awakeCalled)
				{
					c.awakeCalled = true;
					Call(c, "Awake");
				}
				if (c.wasDestroyed || !c.ownerObject.activeInScene) return;
				bool enabled = !(c is Behaviour) || ((Behaviour)c).enabledState;
				if (enabled && !c.onEnableCalled)
				{
					c.onEnableCalled = true;
					Call(c, "OnEnable");
				}
				else if (!enabled && c.onEnableCalled)
				{
					c.onEnableCalled = false;
					Call(c, "OnDisable");
				}
			}
			else
			{
				if (c.onEnableCalled)
				{
					c.onEnableCalled = false;
					Call(c, "OnDisable");
				}
				if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c);
			}
		}

		// ---------------- messages ----------------

		// A method of that name declared on the script's class or its bases below MonoBehaviour,
		// public or not (as Unity finds messages).
		internal static MethodInfo FindMethod(Type type, string name)
		{
			MethodInfo found;
			if (methodCache.TryGetValue((type, name), out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters)
					{
						found = m;
						break;
					}
				}
				if (found != null) break;
			}
			methodCache[(type, name)] = found;
			return found;
		}

		internal static bool Call(Component c, string name)
		{
			return Call(c, name, null);
		}

		internal static bool Call(Component c, string name, object arg)
		{
			if (!(c is MonoBehaviour)) return false;
			MethodInfo m = FindMethod(c.GetType(), name);
			if (m == null) return false;
			try
			{
				ParameterInfo[] ps;
				if (!paramCache.TryGetValue(m, out ps)) paramCache[m] = ps = m.GetParameters();
				object[] args = null;
				if (ps.Length == 1)
				{
					// a text argument (from the host's "call") is converted to the parameter's type
					Type pt = ps[0].ParameterType;
					if (arg is string && !pt.IsAssignableFrom(typeof(string))) arg = pt.IsEnum ? Enum.Parse(pt, (string)arg) : Convert.ChangeType(arg, pt, System.Globalization.CultureInfo.InvariantCulture);
					args = new object[] { arg };
				}
				object result = m.Invoke(c, args);
				if (result is IEnumerator) StartCoroutine((MonoBehaviour)c, (IEnumerator)result);
			}
			catch (Exception e)
			{
				Report(e);
			}
			return true;
		}

		internal static void SendMessage(GameObject go, string name, object value)
		{
			if (!go.activeInScene) return;
			bool received = false;
			foreach (Component c in go.componentList.ToArray())
			{
				if (!c.wasDestroyed && Call(c, name, value)) received = true;
			}
			if (!received) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// ---------------- coroutines ----------------

		internal static Coroutine StartCoroutine(MonoBehaviour behaviour, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!behaviour.ownerObject.activeInScene)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + behaviour.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.behaviour = behaviour;
			c.stack.Push(routine);
			c.frame = Time.frameCount;
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour behaviour)
		{
			foreach (Coroutine c in coroutines)
			{
				if (c.behaviour == (object)behaviour) c.done = true;
			}
		}

		static void Advance(Coroutine c)
		{
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Report(e);
					c.done = true;
					return;
				}
				if (c.done) return;
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) c.done = true;
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator)
				{
					c.stack.Push((IEnumerator)current);
					continue;
				}
				c.wait = current;
				c.frame = Time.frameCount;
				if (current is WaitForSeconds) c.waitUntil = Time.time + ((WaitForSeconds)current).seconds;
				return;
			}
		}

		internal static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.behaviour.wasDestroyed || !c.behaviour.ownerObject.activeInScene)
				{
					c.done = true;
					continue;
				}
				object w = c.wait;
				bool ready;
				if (w is WaitForEndOfFrame) ready = endOfFrame;
				else if (endOfFrame || c.frame >= Time.frameCount) ready = false;
				else if (w is WaitForSeconds) ready = Time.time >= c.waitUntil - 0.00001f;
				else if (w is Coroutine) ready = ((Coroutine)w).done;
				else if (w is WWW) ready = ((WWW)w).isDone;
				else ready = true;
				if (ready) Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---------------- Invoke ----------------

		internal static void RunInvokes()
		{
			foreach (PendingInvoke inv in invokes.ToArray())
			{
				if (!invokes.Contains(inv)) continue;
				if (inv.behaviour.wasDestroyed)
				{
					invokes.Remove(inv);
					continue;
				}
				if (inv.frame >= Time.frameCount || Time.time < inv.time - 0.00001f) continue;
				invokes.Remove(inv);
				if (!Call(inv.behaviour, inv.method)) Debug.LogError("Trying to Invoke method: " + inv.behaviour.GetType().Name + "." + inv.method + " couldn't be called.");
			}
		}

		// ---------------- Destroy ----------------

		internal static void ProcessDestroys()
		{
			while (pendingDestroys.Count > 0)
			{
				Object obj = pendingDestroys[0];
				pendingDestroys.RemoveAt(0);
				DestroyNow(obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.wasDestroyed) return;
			if (obj is GameObject)
			{
				GameObject go = (GameObject)obj;
				DestroyTree(go);
				go.transform.AttachTo(null);
			}
			else if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed.");
				return;
			}
			else if (obj is Component)
			{
				DestroyComponent((Component)obj);
			}
			else
			{
				obj.wasDestroyed = true;
			}
			allObjects.RemoveAll(g => g.wasDestroyed);
			behaviours.RemoveAll(b => b.wasDestroyed);
			colliders.RemoveAll(b => b.wasDestroyed);
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.componentList.ToArray())
			{
				if (!(c is Transform)) DestroyComponent(c);
			}
			foreach (Transform child in go.transform.childList.ToArray()) DestroyTree(child.gameObject);
			go.transform.wasDestroyed = true;
			go.wasDestroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.wasDestroyed) return;
			if (c.onEnableCalled)
			{
				c.onEnableCalled = false;
				Call(c, "OnDisable");
			}
			if (c.awakeCalled) Call(c, "OnDestroy");
			c.wasDestroyed = true;
			c.ownerObject.componentList.Remove(c);
			if (c is MonoBehaviour)
			{
				StopCoroutines((MonoBehaviour)c);
				invokes.RemoveAll(i => i.behaviour == (object)c);
			}
		}

		// ---------------- triggers ----------------

		// Pairs of active BoxColliders whose boxes overlap in x/y send OnTriggerEnter once per new
		// overlap to both sides. The receiver is the nearest object, from the collider's own object
		// up through its parents, with a script that has OnTriggerEnter (as with a rigidbody there).
		internal static void Triggers()
		{
			List<BoxCollider> list = new List<BoxCollider>();
			foreach (Collider c in colliders)
			{
				if (c is BoxCollider && !c.wasDestroyed && c.ownerObject.activeInScene) list.Add((BoxCollider)c);
			}
			int n = list.Count;
			Vector3[] centers = new Vector3[n];
			Vector3[] halves = new Vector3[n];
			for (int i = 0; i < n; i++)
			{
				Transform t = list[i].transform;
				Vector3 s = t.lossyScale;
				centers[i] = t.position;
				halves[i] = new Vector3(Math.Abs(list[i].size.x * s.x) / 2f, Math.Abs(list[i].size.y * s.y) / 2f, 0);
			}
			HashSet<long> now = new HashSet<long>();
			List<BoxCollider[]> enters = new List<BoxCollider[]>();
			for (int i = 0; i < n; i++)
			{
				for (int j = i + 1; j < n; j++)
				{
					if (list[i].ownerObject == (object)list[j].ownerObject) continue;
					if (Math.Abs(centers[i].x - centers[j].x) < halves[i].x + halves[j].x && Math.Abs(centers[i].y - centers[j].y) < halves[i].y + halves[j].y)
					{
						int a = Math.Min(list[i].objectId, list[j].objectId), b = Math.Max(list[i].objectId, list[j].objectId);
						long key = ((long)a << 32) | (uint)b;
						now.Add(key);
						if (!triggerPairs.Contains(key)) enters.Add(new BoxCollider[] { list[i], list[j] });
					}
				}
			}
			triggerPairs = now;
			foreach (BoxCollider[] pair in enters)
			{
				SendTrigger(pair[0], pair[1]);
				SendTrigger(pair[1], pair[0]);
			}
		}

		static void SendTrigger(Collider self, Collider other)
		{
			if (self.wasDestroyed || other.wasDestroyed || !self.ownerObject.activeInScene) return;
			for (Transform t = self.transform; t != null; t = t.parentTransform)
			{
				bool found = false;
				foreach (Component c in t.gameObject.componentList.ToArray())
				{
					if (c is MonoBehaviour && !c.wasDestroyed && FindMethod(c.GetType(), "OnTriggerEnter") != null)
					{
						found = true;
						Call(c, "OnTriggerEnter", other);
					}
				}
				if (found) return;
			}
		}
	}
}
