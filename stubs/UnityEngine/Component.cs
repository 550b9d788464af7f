// Stand-in for UnityEngine.Component and UnityEngine.Behaviour: the shortcuts to the owning
// GameObject (gameObject, transform, collider, name), component look-ups and `enabled`.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject ownerObject;
		internal bool awakeCalled;
		internal bool onEnableCalled;
		internal bool startCalled;

		public GameObject gameObject
		{
			get { return ownerObject; }
		}

		public Transform transform
		{
			get { return ownerObject.transform; }
		}

		public override string name
		{
			get { return ownerObject.name; }
			set { ownerObject.name = value; }
		}

		public string tag
		{
			get { return ownerObject.tag; }
			set { ownerObject.tag = value; }
		}

		public Collider collider
		{
			get { return ownerObject.GetComponent<Collider>(); }
		}

		public Camera camera
		{
			get { return ownerObject.GetComponent<Camera>(); }
		}

		public bool CompareTag(string tag)
		{
			return ownerObject.tag == tag;
		}

		public T GetComponent<T>()
		{
			return ownerObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return ownerObject.GetComponent(type);
		}

		public T[] GetComponents<T>()
		{
			return ownerObject.GetComponents<T>();
		}

		public Component[] GetComponents(Type type)
		{
			return ownerObject.GetComponents(type);
		}

		public T GetComponentInChildren<T>()
		{
			return ownerObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return ownerObject.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return ownerObject.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName)
		{
			ownerObject.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			ownerObject.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledState = true;

		public bool enabled
		{
			get { return enabledState; }
			set
			{
				if (enabledState == value) return;
				enabledState = value;
				Engine.SyncComponent(this);
			}
		}
	}
}
