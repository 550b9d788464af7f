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
			if (length <= 0f || seconds >= length)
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
		/// The time as a clock, minutes and seconds ("2:05.3"). wholeSeconds leaves out the tenths,
		/// showHours puts hours in front ("0:02:05"), showHundredths shows hundredths instead of
		/// tenths, padMinutes gives minutes two digits ("02:05"), countDown shows the time left
		/// instead of the time counted.
		/// </summary>
		public string GetClockString(bool wholeSeconds, bool showHours, bool showHundredths, bool padMinutes, bool countDown)
		{
			float time = seconds;
			if (countDown)
			{
				time = length - seconds;
				if (time < 0f)
				{
					time = 0f;
				}
			}

			int whole = (int)time;
			int minutes = whole / 60;
			int secs = whole % 60;

			string clock;
			if (showHours)
			{
				clock = (minutes / 60).ToString() + ":" + (minutes % 60).ToString("00");
			}
			else
			{
				clock = padMinutes ? minutes.ToString("00") : minutes.ToString();
			}
			clock += ":" + secs.ToString("00");

			if (!wholeSeconds)
			{
				if (showHundredths)
				{
					clock += "." + ((int)((time - whole) * 100f)).ToString("00");
				}
				else
				{
					clock += "." + ((int)((time - whole) * 10f)).ToString();
				}
			}

			return clock;
		}
	}
}
