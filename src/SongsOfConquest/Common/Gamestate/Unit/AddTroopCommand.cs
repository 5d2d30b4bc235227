// Stand-in for the adventure game server's command that adds a troop to a commander: the request holds its values; the stand-in session runs nothing.

namespace SongsOfConquest.Common.Gamestate.Unit
{
	public class AddTroopCommand
	{
		/// <summary>
		/// Adds a troop of size units to a commander's army, in the given slot.
		/// </summary>
		public class Request
		{
			public int CommanderId;
			public int FactionIndex;
			public int UnitIndex;
			public int Size;
			public TroopUpgradeType UpgradeType;
			public int Slot;

			public Request(ICommanderState commander, int factionIndex, int unitIndex, int size, TroopUpgradeType upgradeType, int slot)
			{
				CommanderId = commander.Id;
				FactionIndex = factionIndex;
				UnitIndex = unitIndex;
				Size = size;
				UpgradeType = upgradeType;
				Slot = slot;
			}
		}
	}
}
