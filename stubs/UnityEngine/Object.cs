// Stand-in for UnityEngine.Object: names, Unity's "destroyed equals null" comparison,
// Instantiate (hierarchy clone with references remapped), Destroy, FindObjectOfType, the SerializeField attribute.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Mimics Unity's rule that a destroyed object compares equal to null, along with deferred and
	/// immediate destruction, search among active scene objects, and cloning of a GameObject
	/// hierarchy in which component fields are copied and references into the copied hierarchy are
	/// pointed at their copies.
	/// </summary>
	public class Object
	{
		static int nextId = 1;
		internal int objectId = nextId++;
		internal bool wasDestroyed;

		public virtual string name { get; set; }

		internal static bool IsNull(Object o)
		{
			return (object)o == null || o.wasDestroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public override bool Equals(object other)
		{
			// This stub uses plain reference equality, so a destroyed object is not Equal to null,
			// unlike Unity, whose Equals follows the same null rule as ==.
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return objectId;
		}

		// ---------------- Destroy ----------------

		public static void Destroy(Object obj)
		{
			if (IsNull(obj)) return;
			Engine.pendingDestroys.Add(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			Engine.DestroyNow(obj);
		}

		/// <summary>
		/// Does nothing in this stub, unlike Unity, which keeps the object alive across scene
		/// loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}

		// ---------------- Find ----------------

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.allObjects.ToArray())
			{
				if (go.wasDestroyed || !go.activeInScene) continue;
				foreach (Component c in go.componentList)
				{
					if (!c.wasDestroyed && type.IsInstanceOfType(c)) return c;
				}
			}
			return null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.allObjects.ToArray())
			{
				if (go.wasDestroyed || !go.activeInScene) continue;
				foreach (Component c in go.componentList)
				{
					if (!c.wasDestroyed && type.IsInstanceOfType(c)) found.Add(c);
				}
			}
			return found.ToArray();
		}

		// ---------------- Instantiate ----------------

		public static T Instantiate<T>(T original) where T : Object
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject;
			if (source == null && original is Component) source = (original as Component).gameObject;
			if (source == null) return (T)original.MemberwiseClone();

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CloneTree(source, null, map);
			clone.isPrefabAsset = true; // no lifecycle while the fields are copied
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			clone.name = source.name + "(Clone)";
			clone.transform.localPosition = source.transform.position;
			clone.isPrefabAsset = false;
			Engine.Sync(clone);
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.activeSelfFlag = source.activeSelfFlag;
			go.tag = source.tag;
			go.layer = source.layer;
			map[source] = go;
			Transform t = go.transform;
			map[source.transform] = t;
			t.localPosition = source.transform.localPosition;
			t.localScale = source.transform.localScale;
			if (parent != null) t.AttachTo(parent);
			foreach (Component c in source.componentList.ToArray())
			{
				if (c is Transform || c.wasDestroyed) continue;
				map[c] = Engine.CreateComponent(go, c.GetType());
			}
			foreach (Transform child in source.transform.childList.ToArray())
			{
				if (!child.wasDestroyed) CloneTree(child.gameObject, t, map);
			}
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour) ((Behaviour)to).enabledState = ((Behaviour)from).enabledState;
			Assembly engineAssembly = typeof(Object).Assembly;
			for (Type type = from.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component) && type != typeof(Object); type = type.BaseType)
			{
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// stand-in components keep all their state; game scripts keep what Unity serializes
					bool copy = type.Assembly == engineAssembly
						|| (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false))
						|| f.IsDefined(typeof(SerializeField), true);
					if (copy) f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value == null) return null;
			Object o = value as Object;
			if ((object)o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				if (array.Rank == 1 && !array.GetType().GetElementType().IsValueType)
				{
					for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
				}
				return copy;
			}
			Type vt = value.GetType();
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(vt);
				foreach (object item in (IList)value) list.Add(Remap(item, map));
				return list;
			}
			return value;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
