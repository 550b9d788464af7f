// Stand-in for UnityEngine.Camera and UnityEngine.Screen: a 960 x 640 screen and an orthographic
// camera whose pixel size is the screen's (pixelWidth/pixelHeight are float, as in Unity 3/4).
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 320f;

		public float pixelWidth
		{
			get { return Screen.width; }
		}

		public float pixelHeight
		{
			get { return Screen.height; }
		}

		// Unity's Camera.main: the first active camera tagged "MainCamera", else the first active camera.
		public static Camera mainCamera
		{
			get
			{
				Camera first = null;
				foreach (GameObject go in Engine.allObjects)
				{
					if (!go.activeInScene) continue;
					Camera cam = go.GetComponent<Camera>();
					if (cam == null || !cam.enabled) continue;
					if (go.tag == "MainCamera") return cam;
					if (first == null) first = cam;
				}
				return first;
			}
		}
	}

	public static class Screen
	{
		public static int width
		{
			get { return 960; }
		}

		public static int height
		{
			get { return 640; }
		}
	}
}
