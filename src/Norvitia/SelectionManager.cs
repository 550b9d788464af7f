namespace Norvitia
{
	/// <summary>
	/// The equipment in the three slots; the third slot opens with the EquipmentSlot upgrade.
	/// AddonManager.SelectEquipment writes the slots.
	/// </summary>
	public class SelectionManager
	{
		public Equipment.Type[] selected = new Equipment.Type[] { Equipment.Type.None, Equipment.Type.None, Equipment.Type.None };

		public bool IsSelected(Equipment.Type type)
		{
			foreach (Equipment.Type t in selected)
			{
				if (t == type)
				{
					return true;
				}
			}
			return false;
		}
	}
}
