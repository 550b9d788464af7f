namespace Norvitia
{
	/// <summary>
	/// A permanent store upgrade with levels. count is the level bought so far, from 0 up to
	/// numLevels - 1. description and spriteName hold one entry per level: the entry at count
	/// describes the next purchase, the last one the maxed upgrade. p holds the price of each
	/// purchase.
	/// </summary>
	public class Upgrade
	{
		public enum Type
		{
			None,
			MoreBonutItems,
			SlowMotion,
			FireTrain,
			MassDeath,
			DoubleCoins,
			FinalScoreBoost,
			EquipmentSlot,
			ScoreBonus,
		}

		public Type type;
		/// <summary>
		/// The store row's ItemID and the save key: the type name in lower case, e.g. "firetrain".
		/// </summary>
		public string id;
		public string name;
		public string[] description;
		public int[] p;
		public string[] spriteName;
		public int numLevels;
		public int count;

		public Upgrade(Type theType, string theName, string[] theDescription, int[] prices, string[] theSpriteName)
		{
			type = theType;
			id = theType.ToString().ToLowerInvariant();
			name = theName;
			description = theDescription;
			p = prices;
			spriteName = theSpriteName;
			numLevels = theDescription.Length;
		}

		/// <summary>
		/// The type whose id this is; None for any other string, equipment ids included.
		/// </summary>
		public static Type GetTypeFromString(string theId)
		{
			foreach (Type t in System.Enum.GetValues(typeof(Type)))
			{
				if (t != Type.None && t.ToString().ToLowerInvariant() == theId)
				{
					return t;
				}
			}
			return Type.None;
		}
	}
}
