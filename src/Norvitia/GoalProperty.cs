namespace Norvitia
{
	/// <summary>
	/// One goal's state at the moment Goal.GetGoalProperty built it: the goal is met once
	/// CurrentValue reaches Requirement.
	/// </summary>
	public class GoalProperty
	{
		public int CurrentValue;
		public int Requirement;
		public string Description;
	}
}
