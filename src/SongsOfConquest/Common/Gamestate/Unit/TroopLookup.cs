/*
 * Resolves troop references to unit definitions by delegating to an injected faction lookup, so it
 * shares that lookup's fallback to the normal upgrade.
 */
using System;

namespace SongsOfConquest.Common.Gamestate.Unit
{
	/// <summary>
	/// Unit definitions from the faction lookup.
	/// </summary>
	[Serializable]
	public class TroopLookup : ITroopLookup
	{
		private readonly IFactionLookup _factionLookup;

		public TroopLookup(IFactionLookup factionLookup)
		{
			_factionLookup = factionLookup;
		}

		public IUnitDefinition GetDefinition(TroopReference reference) => _factionLookup.GetUnit(reference);
	}
}
