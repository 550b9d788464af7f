// Stand-in for UnityEngine.MonoBehaviour: coroutines and Invoke. The Unity messages (Awake,
// Start, Update, OnEnable, ...) are found by name through reflection by the engine loop.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(this);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.PendingInvoke { behaviour = this, method = methodName, time = Time.time + time, frame = Time.frameCount });
		}
	}
}
