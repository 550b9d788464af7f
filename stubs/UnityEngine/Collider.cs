// Stand-in for UnityEngine.Collider and BoxCollider: boxes (centred on their object) that the
// engine loop tests for overlap each frame to send OnTriggerEnter (see Engine.Triggers).
namespace UnityEngine
{
	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
	}
}
