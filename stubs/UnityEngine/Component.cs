// Stand-in for UnityEngine.Component and UnityEngine.Behaviour: the shortcuts to the owning
// GameObject (gameObject, transform, collider, name, tag), component look-ups and `enabled`.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject ownerObject;
		internal bool awakeCalled;
		internal bool onEnableCalled;
		internal bool startCalled;

		/// <summary>
		/// Still answers after the component is destroyed, unlike Unity, where a destroyed
		/// component's members throw MissingReferenceException.
		/// </summary>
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

		public T GetComponent<T>()
		{
			return ownerObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return ownerObject.GetComponents<T>();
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
