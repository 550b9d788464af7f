// Stand-in for Prime31.Utils (shared by the Prime31 plug-ins): logs an object, a list item by item.
using System.Collections;
using System.Collections.Generic;

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			IEnumerable items = obj as IEnumerable;
			if (items == null || obj is string)
			{
				UnityEngine.Debug.Log(obj);
				return;
			}
			List<string> parts = new List<string>();
			foreach (object item in items)
				parts.Add(item == null ? "null" : item.ToString());
			UnityEngine.Debug.Log("[" + string.Join(", ", parts) + "]");
		}
	}
}
