namespace Norvitia
{
	/// <summary>
	/// A single use store item: bought uses are counted, and a round that starts with it selected
	/// uses one up.
	/// </summary>
	public class Equipment
	{
		public enum Type
		{
			None,
			StartupPowerup,
			FasterTrains,
			ZBomb,
			KillBoost1,
			KillBoost2,
			KillsBonus250,
			WaveBoost1,
			WaveBoost2,
			OneMoreRound,
		}

		public Type type;
		/// <summary>
		/// The store row's ItemID and the save key: the type name in lower case, e.g. "zbomb".
		/// </summary>
		public string id;
		public string name;
		public string description;
		/// <summary>
		/// Price in coins.
		/// </summary>
		public int p;
		public string spriteName;
		/// <summary>
		/// Uses left.
		/// </summary>
		public int count;

		public Equipment(Type theType, string theName, string theDescription, int price, string theSpriteName)
		{
			type = theType;
			id = theType.ToString().ToLowerInvariant();
			name = theName;
			description = theDescription;
			p = price;
			spriteName = theSpriteName;
		}

		/// <summary>
		/// The type whose id this is; None for any other string, upgrade ids included.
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
