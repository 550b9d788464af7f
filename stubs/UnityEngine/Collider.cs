// Stand-in for UnityEngine.Collider and BoxCollider: boxes that the engine loop tests for
// overlap each frame to send OnTriggerEnter (see Engine.Triggers).
namespace UnityEngine
{
	public class Collider : Component
	{
		internal bool enabledState = true;

		public bool isTrigger { get; set; }

		public bool enabled
		{
			get { return enabledState; }
			set { enabledState = value; }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}
}
