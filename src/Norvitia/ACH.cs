using System;

namespace Norvitia
{
	/// <summary>
	/// Tracks one achievement's progress. name matches the achievement's name in
	/// Resources/Achievement_Data.json. A counter achievement is reached when its progress reaches
	/// target; a target of 0 means no counter: the achievement is reached when its condition holds.
	/// </summary>
	public class ACH
	{
		public string name;
		public int target;

		private Func<int> progress;
		private Func<bool> condition;

		/// <summary>
		/// A counter achievement: reached once progress reaches target.
		/// </summary>
		public ACH(string theName, int theTarget, Func<int> theProgress)
		{
			name = theName;
			target = theTarget;
			progress = theProgress;
		}

		/// <summary>
		/// An achievement without a counter: reached while the condition holds.
		/// </summary>
		public ACH(string theName, Func<bool> theCondition)
		{
			name = theName;
			target = 0;
			condition = theCondition;
		}

		/// <summary>
		/// The counter's value now (asked only of counter achievements).
		/// </summary>
		public int GetCurrentProgress()
		{
			return progress();
		}

		public bool IsReached()
		{
			if (condition != null)
			{
				return condition();
			}
			return progress() >= target;
		}
	}
}
