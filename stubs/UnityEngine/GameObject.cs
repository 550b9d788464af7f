// Stand-in for UnityEngine.GameObject: name, tag, layer, Unity 4 style activation
// (`active`, SetActiveRecursively), components by type, SendMessage, GameObject.Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> componentList = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool isPrefabAsset;
		Transform trans;

		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			Engine.allObjects.Add(this);
			trans = (Transform)Engine.CreateComponent(this, typeof(Transform));
		}

		public Transform transform
		{
			get { return trans; }
		}


		// Active and part of the running scene (not a prefab asset, not destroyed): only then
		// do messages, Update, coroutines and triggers run.
		internal bool activeInScene
		{
			get
			{
				if (wasDestroyed) return false;
				Transform t = trans;
				while (true)
				{
					if (!t.gameObject.activeSelfFlag) return false;
					if (t.parentTransform == null) return !t.gameObject.isPrefabAsset;
					t = t.parentTransform;
				}
			}
		}

		// Unity 4: the getter is activeInHierarchy (the object and all its parents are active; asset
		// roots count as active here), the setter is SetActive.
		public bool active
		{
			get
			{
				for (Transform t = trans; t != null; t = t.parentTransform)
				{
					if (!t.gameObject.activeSelfFlag) return false;
				}
				return true;
			}
			set
			{
				if (activeSelfFlag == value) return;
				activeSelfFlag = value;
				Engine.Sync(this);
			}
		}

		public void SetActiveRecursively(bool state)
		{
			SetFlagRecursively(trans, state);
			Engine.Sync(this);
		}

		static void SetFlagRecursively(Transform t, bool state)
		{
			t.gameObject.activeSelfFlag = state;
			foreach (Transform child in t.childList.ToArray()) SetFlagRecursively(child, state);
		}

		// ---------------- components ----------------

		public T GetComponent<T>()
		{
			foreach (Component c in componentList)
			{
				if (!c.wasDestroyed && c is T) return (T)(object)c;
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in componentList)
			{
				if (!c.wasDestroyed && type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in componentList)
			{
				if (!c.wasDestroyed && c is T) list.Add((T)(object)c);
			}
			return list.ToArray();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			Component c = Engine.CreateComponent(this, componentType);
			Engine.SyncComponent(c);
			return c;
		}

		// ---------------- messages ----------------

		public void SendMessage(string methodName)
		{
			Engine.SendMessage(this, methodName, null);
		}

		public void SendMessage(string methodName, object value)
		{
			Engine.SendMessage(this, methodName, value);
		}

		// ---------------- statics ----------------

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.allObjects)
			{
				if (go.name == name && go.activeInScene) return go;
			}
			return null;
		}
	}
}
