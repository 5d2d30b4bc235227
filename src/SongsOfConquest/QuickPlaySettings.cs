using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Gamestate;

namespace SongsOfConquest
{
	/// <summary>
	/// The settings Play uses when it starts the current map: one slot per team (0 to 7) with the
	/// player's name, colour, faction, starting commander, partnership, AI mode and test cheats.
	/// </summary>
	[Serializable]
	public class QuickPlaySettings
	{
		public const int MaxPlayers = 8;

		/// <summary>
		/// Who plays a team: Off is a human player, the others are AI tiers.
		/// </summary>
		public enum AiMode
		{
			Off = 0,
			SimpleAI = 1,
			Fair = 2,
			Risky = 3,
			Worthy = 4,
			Challenging = 5,
			Overwhelming = 6,
			Deadly = 7,
			Custom = 8,
		}

		/// <summary>
		/// Test boosts applied to a team when the game starts.
		/// </summary>
		[Serializable]
		public class Cheats
		{
			public bool TonsOfCash;
			public bool DoomStack;

			public bool Any() => TonsOfCash || DoomStack;

			public void CopyFrom(Cheats other)
			{
				TonsOfCash = other.TonsOfCash;
				DoomStack = other.DoomStack;
			}
		}

		[Serializable]
		public class Player
		{
			public int TeamId;
			public string Name;
			/// <summary>Team colour index (see TeamColorExtensions.GetTeamColorIndex).</summary>
			public int Color;
			/// <summary>Faction index; 99 is a random faction.</summary>
			public int FactionIndex = FactionReference.RandomIndex;
			public CommanderReference StartingWielder = CommanderReference.Random;
			/// <summary>Zero-based; players with the same partnership are allies.</summary>
			public int PartnershipIndex;
			public AiMode AiMode;
			public Cheats Cheats = new Cheats();

			public Player()
			{
			}

			/// <summary>
			/// The default slot of a team: its own colour and partnership, a random faction and
			/// commander; the first team is human, the others are AI.
			/// </summary>
			public Player(int teamId)
			{
				TeamId = teamId;
				Name = $"Player {teamId + 1}";
				Color = ((TeamColor)(teamId + 1)).GetTeamColorIndex();
				PartnershipIndex = teamId;
				AiMode = teamId == 0 ? AiMode.Off : AiMode.Fair;
			}

			public void CopyFrom(Player other)
			{
				TeamId = other.TeamId;
				Name = other.Name;
				Color = other.Color;
				FactionIndex = other.FactionIndex;
				StartingWielder = other.StartingWielder;
				PartnershipIndex = other.PartnershipIndex;
				AiMode = other.AiMode;
				Cheats.CopyFrom(other.Cheats ?? new Cheats());
			}
		}

		public Player[] Players = Enumerable.Range(0, MaxPlayers).Select(team => new Player(team)).ToArray();

		public Player GetPlayer(int teamId)
		{
			return Players[teamId];
		}

		/// <summary>
		/// The colour index of every slot, in team order.
		/// </summary>
		public IEnumerable<int> GetAllUserColors()
		{
			return Players.Select(x => x.Color);
		}

		/// <summary>
		/// Overwrites this object's values with other's, keeping this object and its slots, so that
		/// holders of either keep seeing current values.
		/// </summary>
		public void CopyFrom(QuickPlaySettings other)
		{
			for (int i = 0; i < Players.Length; i++)
			{
				Player source = other.Players != null && i < other.Players.Length ? other.Players[i] : new Player(i);
				Players[i].CopyFrom(source ?? new Player(i));
			}
		}
	}
}
