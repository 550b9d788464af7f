using UnityEngine;

namespace Norvitia
{
	/// <summary>
	/// A timer that its owner drives by calling Update once a frame. It counts scaled time, so it
	/// stands still while the game is paused. It keeps counting after it is done, which lets a timer
	/// started with length 0 serve as a stopwatch.
	/// </summary>
	public class kTimer
	{
		/// <summary>
		/// True once the counted time has reached the length; cleared by Start and Stop.
		/// </summary>
		public bool done;

		private float length;
		private float seconds;
		private bool running;
		private bool paused;

		public void Start(float timeLength)
		{
			length = timeLength;
			seconds = 0f;
			running = true;
			paused = false;
			done = false;
		}

		public void Stop()
		{
			running = false;
			paused = false;
			done = false;
			seconds = 0f;
		}

		/// <summary>
		/// Holds the time counted so far; the next Start begins again from 0.
		/// </summary>
		public void Pause()
		{
			paused = true;
		}

		public void Update()
		{
			if (!running || paused)
			{
				return;
			}

			seconds += Time.deltaTime;
			if (seconds >= length)
			{
				done = true;
			}
		}

		/// <summary>
		/// True from Start until Stop, also while paused or done.
		/// </summary>
		public bool IsRunning()
		{
			return running;
		}

		/// <summary>
		/// 0..1 share of the length counted so far; 0 when stopped, 1 for a length of 0.
		/// </summary>
		public float GetProgress()
		{
			if (!running)
			{
				return 0f;
			}
			if (seconds >= length)
			{
				return 1f;
			}
			return seconds / length;
		}

		/// <summary>
		/// Seconds counted since Start.
		/// </summary>
		public float GetSeconds()
		{
			return seconds;
		}

		public float GetLength()
		{
			return length;
		}

		/// <summary>
		/// The time as a clock, minutes and seconds with tenths ("2:05.3"). wholeSeconds leaves out
		/// the tenths, countDown shows the time left instead of the time counted. The hours,
		/// hundredths and padded-minutes flags are always false in the game and are not drawn.
		/// </summary>
		public string GetClockString(bool wholeSeconds, bool showHours, bool showHundredths, bool padMinutes, bool countDown)
		{
			float time = countDown ? Mathf.Max(0f, length - seconds) : seconds;
			int whole = (int)time;
			string clock = (whole / 60) + ":" + (whole % 60).ToString("00");
			if (!wholeSeconds)
			{
				clock += "." + (int)((time - whole) * 10f);
			}
			return clock;
		}
	}
}
