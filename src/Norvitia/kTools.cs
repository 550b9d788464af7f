using UnityEngine;

namespace Norvitia
{
	/// <summary>
	/// Small helpers shared by the game's scripts.
	/// </summary>
	public class kTools
	{
		public static kTools sp = new kTools();

		/// <summary>
		/// The height the NGUI screens were laid out for.
		/// </summary>
		private const int UI_HEIGHT = 640;

		/// <summary>
		/// A whole number from min to max, both included, from the engine's random numbers.
		/// </summary>
		public int Random(int min, int max)
		{
			return UnityEngine.Random.Range(min, max + 1);
		}

		public Vector3 GetVector3WithCustomZ(Vector3 v, float z)
		{
			return new Vector3(v.x, v.y, z);
		}

		public Vector3 RoundToIntVector3(Vector3 v)
		{
			return new Vector3(Mathf.RoundToInt(v.x), Mathf.RoundToInt(v.y), Mathf.RoundToInt(v.z));
		}

		public Vector4 RoundToIntVector4(Vector4 v)
		{
			return new Vector4(Mathf.RoundToInt(v.x), Mathf.RoundToInt(v.y), Mathf.RoundToInt(v.z), Mathf.RoundToInt(v.w));
		}

		/// <summary>
		/// Reports a state the code does not expect; the caller carries on.
		/// </summary>
		public void Assert(string message)
		{
			Debug.LogError("ASSERT: " + message);
		}

		/// <summary>
		/// True when the screen is as high as the UI layout, so NGUI can draw it pixel for pixel.
		/// </summary>
		public bool UsePixelPerfectOnNgui()
		{
			return Screen.height == UI_HEIGHT;
		}
	}
}
