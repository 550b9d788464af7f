// Stand-in for Unity's yield instructions: WaitForSeconds (scaled time), WaitForEndOfFrame,
// Coroutine (a running coroutine that can itself be waited on) and AsyncOperation (done at once).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame
	{
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour behaviour;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float waitUntil;
		internal int frame;
		internal bool done;
	}

	public class AsyncOperation
	{
	}
}
