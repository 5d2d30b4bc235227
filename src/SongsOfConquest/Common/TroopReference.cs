/*
 * A value-type troop stack; the second constructor keeps the faction, unit and upgrade and
 * replaces only the size.
 */
using System;

namespace SongsOfConquest.Common
{
	/// <summary>
	/// A troop stack: the faction and unit, its upgrade and its size.
	/// </summary>
	[Serializable]
	public struct TroopReference
	{
		public int FactionIndex;
		public int UnitIndex;
		public TroopUpgradeType UpgradeType;
		public int Size;

		public TroopReference(int factionIndex, int unitIndex, TroopUpgradeType upgradeType, int size)
		{
			FactionIndex = factionIndex;
			UnitIndex = unitIndex;
			UpgradeType = upgradeType;
			Size = size;
		}

		public TroopReference(TroopReference reference, int size)
			: this(reference.FactionIndex, reference.UnitIndex, reference.UpgradeType, size)
		{
		}

		/// <summary>
		/// Any negative unit index, such as -1, marks the stack as random.
		/// </summary>
		public bool IsRandom => UnitIndex < 0;

		/// <summary>
		/// Faction 1, unit 2, Technology and size 10 give "1:2:Technologyx10".
		/// </summary>
		public override string ToString() => $"{FactionIndex}:{UnitIndex}:{UpgradeType}x{Size}";
	}
}
