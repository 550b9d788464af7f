using UnityEngine;

namespace Norvitia
{
	/// <summary>
	/// Moves one transform in a straight line to a destination over a given time (a train's run).
	/// The owner calls Update once a frame; it counts scaled time.
	/// </summary>
	public class kTween
	{
		private Transform trans;
		private Vector3 from;
		private Vector3 to;
		private float duration;
		private float elapsed;
		private bool moving;
		private bool finished;

		public void Init(Transform t)
		{
			trans = t;
		}

		/// <summary>
		/// Starts from the transform's current position; time is the travel time in seconds.
		/// </summary>
		public void StartMoveTo(Vector3 destination, float time)
		{
			from = trans.position;
			to = destination;
			duration = time;
			elapsed = 0f;
			moving = true;
			finished = false;
		}

		public void Update()
		{
			finished = false;
			if (!moving)
			{
				return;
			}

			elapsed += Time.deltaTime;
			float t = Mathf.Min(1f, elapsed / duration);

			trans.position = new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t, from.z + (to.z - from.z) * t);

			if (t >= 1f)
			{
				moving = false;
				finished = true;
			}
		}

		/// <summary>
		/// True only in the frame whose Update reached the destination.
		/// </summary>
		public bool IsFinished()
		{
			return finished;
		}

		/// <summary>
		/// 0..100 share of the run covered; 0 when not moving.
		/// </summary>
		public float GetPercent()
		{
			if (!moving)
			{
				return 0f;
			}
			return elapsed / duration * 100f;
		}

		public void Stop()
		{
			moving = false;
			finished = false;
			elapsed = 0f;
		}
	}
}
